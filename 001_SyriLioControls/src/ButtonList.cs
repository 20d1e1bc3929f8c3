/*
 * Builds a vertical column of Krypton buttons inside a header group, one button for each
 * ButtonListData item, and reports their clicks through the ButtonClicked event. Assigning
 * DataSource rebuilds everything: it clears ButtonIDs and the panel. AddButtons then creates each
 * button, tags it with a Chord or a Scale chosen by dataType, and wires its Click to
 * ButtonList_Click. ClickButton, DisableButton and Reset act on those panel buttons by Text, by
 * Name, or all at once. ButtonList_Click passes the clicked button itself to subscribers as
 * sender, with its Chord or Scale in Tag.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using SyriLio.Data;
using SyriLio.Core;

namespace SyriLio.Controls
{
    public class ButtonList : System.Windows.Forms.UserControl
    {
        #region constructors
        public ButtonList()
        {
            InitializeComponent();
        }
        #endregion

        #region data members

        /// <summary>
        /// Holds the last assigned list. Its items must be ButtonListData, because AddButtons casts
        /// each one in its foreach.
        /// </summary>
        private ArrayList dataSource;
        public ArrayList DataSource
        {
            get 
            {
                return dataSource;
            }
            set
            {
                
                // Every assignment replaces the buttons and IDs of the one before. Set dataType
                // first, because AddButtons reads it at this point.
                dataSource = value;
                ButtonIDs.Clear();
                this.kryptonHeaderGroup1.Panel.Controls.Clear();
                AddButtons();
            }
           
        }

        //a list of the buttons added
        public List<string> ButtonIDs = new List<string>();
        
        //the type of formulas for the buttons
        public FormulaType dataType = FormulaType.Chord;
        #endregion

        //custom event
        public delegate void ButtonClickedEventHandler(object sender, EventArgs e);
        /// <summary>
        /// Backing delegate for ButtonClicked. It stays null until a handler subscribes, and
        /// ButtonList_Click checks for that before invoking.
        /// </summary>
        private ButtonClickedEventHandler events;
        public event ButtonClickedEventHandler ButtonClicked
        {
            // Synchronized locks the instance for add and remove, so concurrent subscriptions
            // don't lose a combined delegate.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                events += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                events -= value;
            } 

        }

        /// <summary>
        /// adds a button to the panel for the chords or scales
        /// </summary>
        private void AddButtons()
        {
            // A null DataSource leaves the panel empty and keeps the previous headings.
            if (DataSource != null)
            {
                int i = 0;
                // i counts the buttons, giving each one its F-number label and its row.
                foreach (ButtonListData bld in DataSource)
                {
                    ComponentFactory.Krypton.Toolkit.KryptonButton kb = new ComponentFactory.Krypton.Toolkit.KryptonButton();
                    kb.Name = bld.Name;
                    kb.StateCommon.Content.ShortText.TextH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Near;
                    // Example: the third item with Text "Major" gets "F3  Major". This label, not
                    // Name, is what ButtonIDs stores and what ClickButton matches.
                    kb.Text = "F" + (i + 1).ToString() + "  " + bld.Text;

                    // Any dataType other than Chord falls to the Scale branch. Both branches use
                    // the configured root note and look up the formula by the item's Tag.
                    if (dataType == FormulaType.Chord)
                    {
                        Chord c = new Chord(Config.GetRootNote(), DB.GetFormula(FormulaType.Chord, bld.Tag));
                        kb.Tag = c;
                    }
                    else
                    {
                        Scale s = new Scale(Config.GetRootNote(), DB.GetFormula(FormulaType.Scale, bld.Tag));
                        kb.Tag = s;
                    }
                    
                    // Rows are 26 pixels apart, starting 9 pixels down. For example, i = 2 puts
                    // the button at y = 61, which leaves a one-pixel gap below each 25-pixel
                    // button.
                    kb.Location = new Point(8, i * 26 + 9);
                    kb.Width = 120;
                    kb.Height = 25;
                    kb.Click += new EventHandler(ButtonList_Click);

                    ButtonIDs.Add(kb.Text);

                    this.kryptonHeaderGroup1.Panel.Controls.Add(kb);
                    
                    i++;
                }

                // The headings follow dataType, so Chord gives "Chord" and "Select a Chord".
                string datatypeString = dataType.ToString();
                this.kryptonHeaderGroup1.ValuesPrimary.Heading = datatypeString;
                this.kryptonHeaderGroup1.ValuesSecondary.Heading = "Select a " + datatypeString;
                
            
            }
            
        }

        
        /// <summary>
        /// Simulate clicking a button on the list
        /// </summary>
        /// <param name="buttonText">The Text (not the Name!) of the button</param>
        public void ClickButton(string buttonText)
        {
            // Every button whose Text matches raises the event, not only the first. If nothing
            // matches, nothing happens.
            foreach (Control c in this.kryptonHeaderGroup1.Panel.Controls)
            {
                if (c.Text == buttonText)
                {
                    ButtonList_Click(c, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Disables the button by its Name (not text)
        /// </summary>
        /// <param name="buttonName"></param>
        public void DisableButton(string buttonName)
        {
            // Matches Name, which came from ButtonListData.Name. If several buttons share the
            // name, all of them are disabled.
            foreach (Control c in this.kryptonHeaderGroup1.Panel.Controls)
            {
                if (c.Name == buttonName)
                {
                    c.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Disables the list and re-enables all buttons on the panel
        /// </summary>
        public void Reset()
        {
            // The list as a whole is disabled, so its buttons stay unusable until the caller
            // enables this control again, even though each button is re-enabled here.
            this.Enabled = false;
            foreach (Control c in this.kryptonHeaderGroup1.Panel.Controls)
            {
                c.Enabled = true;
            }
        }

        /// <summary>
        /// Triggers the ButtonClicked event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonList_Click(object sender, EventArgs e)
        {
            // sender is the KryptonButton, carrying its Chord or Scale in Tag. e is passed through
            // unchanged, and it is EventArgs.Empty when the call comes from ClickButton.
            if (events != null)
            {
            	events(sender, e);
            }

        }

        #region Component Designer generated code

        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup1;

        /// <summary>Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.</summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ButtonList));
            this.kryptonHeaderGroup1 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).BeginInit();
            this.kryptonHeaderGroup1.SuspendLayout();
            this.SuspendLayout();
            // 
            // kryptonHeaderGroup1
            // 
            this.kryptonHeaderGroup1.DirtyPaletteCounter = 3;
            this.kryptonHeaderGroup1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kryptonHeaderGroup1.Location = new System.Drawing.Point(0, 0);
            this.kryptonHeaderGroup1.Name = "kryptonHeaderGroup1";
            this.kryptonHeaderGroup1.Size = new System.Drawing.Size(240, 464);
            this.kryptonHeaderGroup1.TabIndex = 0;
            this.kryptonHeaderGroup1.Text = "Heading";
            this.kryptonHeaderGroup1.ValuesPrimary.Description = "";
            this.kryptonHeaderGroup1.ValuesPrimary.Heading = "Heading";
            this.kryptonHeaderGroup1.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup1.ValuesPrimary.Image")));
            this.kryptonHeaderGroup1.ValuesSecondary.Description = "";
            this.kryptonHeaderGroup1.ValuesSecondary.Heading = "Description";
            this.kryptonHeaderGroup1.ValuesSecondary.Image = null;
            // 
            // ButtonList
            // 
            this.AutoSize = true;
            this.Controls.Add(this.kryptonHeaderGroup1);
            this.Name = "ButtonList";
            this.Size = new System.Drawing.Size(240, 464);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).EndInit();
            this.kryptonHeaderGroup1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
