/*
 * Holds one retention count under a composite key of Date then Number, both assigned by the caller
 * rather than the database.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Sellerix.UserRetention.DAL.Repository.Models
{
    public class Retention
    {
        [Key, Column(Order = 0), DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int Date { get; set; }
        [Key, Column(Order = 10), DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int Number { get; set; }
        public int Count { get; set; }

        public Retention()
        {
        }

        /// <summary>
        /// Count keeps its default of 0.
        /// </summary>
        public Retention(int date, int number)
        {
            Date = date;
            Number = number;
        }

        public Retention(int date, int number, int count)
            : this(date, number)
        {
            Update(count);
        }

        /// <summary>
        /// A null count leaves Count unchanged, so Update() does nothing; Update(7) sets Count to
        /// 7.
        /// </summary>
        public void Update(int? count = null)
        {
            if (count.HasValue)
                Count = count.Value;
        }
    }
}
