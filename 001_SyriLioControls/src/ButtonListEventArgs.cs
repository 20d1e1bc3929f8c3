using System;
using SyriLio.Core;


namespace SyriLio.Controls
{
    /// <summary>
    /// EventArgs for a ButtonList click. Simply returns a notecollection
    /// of the note/s from the selected item
    /// </summary>
    public class ButtonListEventArgs : EventArgs
    {
        #region constructors
        /// <summary>
        /// Notes is a public field that holds whatever was passed, including null.
        /// </summary>
        public ButtonListEventArgs(NoteCollection notes)
        {
            this.Notes = notes;
        }
        #endregion

        #region data members
        public NoteCollection Notes;
        #endregion
    }
}
