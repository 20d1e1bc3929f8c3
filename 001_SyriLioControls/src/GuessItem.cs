/*
 * Holds one guess record as four strings: the interval asked, the one or two notes guessed, and
 * the outcome. The constructor fixes the values and get-only properties expose them, so an item
 * cannot change after creation.
 */
namespace SyriLio.Controls
{
    /// <summary>
    /// details of each guess - the interval being guessed, the guess/es, and whether correct or not
    /// </summary>
    public class GuessItem
    {
        #region constructors
        /// <summary>
        /// No argument is checked, so null or empty strings are stored and returned as given.
        /// </summary>
        public GuessItem(string interval, string note1, string note2, string outcome)
        {
            this.interval = interval;
            this.note1 = note1;
            this.note2 = note2;
            this.outcome = outcome;
        }
        #endregion

        #region data members

        private string interval;
        private string note1, note2;
        private string outcome;

        public string Interval
        {
            get
            {
                return interval;
            } 
        }
        
        public string Note1
        {
            get 
            {
                return note1;
            }
        }
        
        public string Note2
        {
            get
            {
                return note2;
            }
        }
        
        public string Outcome
        {
            get
            {
                return outcome;
            }
        }

        #endregion
    }
}
