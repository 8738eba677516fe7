/*
 * Provides a numeric entry field shown as a row of n labels, one character each, filled from the
 * right like a calculator display. A keypad feeds strings to buttonPressed: "<" erases the newest
 * character, "," is taken only once, and anything else enters at the last label while older
 * characters shift left. getValue joins the label texts and parses them as a double. handleClick
 * and focusGained/focusLost set isFocused, and each repaint draws a black frame only while it is
 * true.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using app2.contextContr;

namespace app2
{
    class NumInput:Panel
    {
        int contextNum;
        int lengthNum;
        Label[] numLBs;
        int sizeX;
        int sizeY;
        int spacing;

        bool isFocused;
        Rectangle rc;

        string name;
        MainPanel mainPanel;

        /// <summary>
        /// Count of filled labels from the right end, from 0 to numLBs.Length.
        /// </summary>
        int position;

        /// <summary>
        /// Set by an entered ",", and blocks a second one until it is erased or deleteAll runs.
        /// </summary>
        bool pressedDot;

        public NumInput(int n, int sizeX, int sizeY, int spacing, MainPanel mp)
        {
            this.mainPanel = mp;
            this.pressedDot = false;
            this.SuspendLayout();
            // Frame drawn while focused, two pixels narrower than the panel: for n=3 and sizeX=20
            // it is 64 wide inside a 66-pixel panel.
            rc = new Rectangle(1, 1, n * sizeX + 4, sizeY + 4);
            this.lengthNum = n;
            numLBs = new Label[lengthNum];
            this.Width = sizeX * n + 6;
            this.Height = sizeY + 6;
            this.sizeX = sizeX;
            this.sizeY = sizeY;
            this.spacing = spacing;
            this.Left += 10;
            this.Top += 10;
            this.BackColor = Color.LightBlue;
            this.Click += new EventHandler(panelClicked);

            initButtons();
            this.ResumeLayout(false);
        }

        private void initButtons()
        {
            for (int i = 0; i < lengthNum; i++)
            {
                Label numLB = new Label();
                numLB.Text = "";
                numLB.Size = new Size(sizeX, sizeY);
                numLB.Location = new Point(2 + i * (sizeX + spacing), 4);
                numLB.Font = AppContext.FONT2;
                numLB.Click += new EventHandler(handleClick);
                this.Controls.Add(numLB);
                this.numLBs[i] = numLB;

            }
        }

        public void deleteAll()
        {
            foreach (Label lb in this.numLBs)
            {
                lb.Text = "";
                lb.BackColor = Color.LightBlue;
                this.position = 0;

                this.pressedDot = false;

            }

        }

        public double getValue()
        {
            // Empty labels concatenate to "", not null, which double.Parse rejects, so the catch
            // returns 0.0.
            string str = null;
            foreach (Label lb in this.numLBs)
            {
                str += lb.Text;
            }
            try
            {
                // Uses the thread's current culture, which decides whether "," is read as the
                // decimal separator.
                return double.Parse(str);

            }
            catch (Exception e1)
            {
                return 0.0;
            }

        }


        public void focusGained()
        {
            this.SuspendLayout();
            isFocused = true;
            this.Refresh();
            this.ResumeLayout(false);
            this.Refresh();
        }
        public void focusLost()
        {
            this.SuspendLayout();
            isFocused = false;
            this.Refresh();
            this.ResumeLayout(false);
            this.Refresh();
        }

        public int Position
        {
            get
            {
                return this.position;
            }
            set
            {

                // The setter moves no label text, so the value must match the filled labels or
                // later shifts misplace characters.
                this.position = value;
            }
        }

        public void buttonPressed(string val)
        {
            if (val.Equals("<"))
            {
                this.decrementPosition();
                return;
            }
            if (pressedDot && val.Equals(","))
            {
                return;
            }
            else if (val.Equals(","))
            {
                this.pressedDot = true;
            }
            // Once every label is filled, further characters are dropped.
            if (position < this.numLBs.Length)
            {
                this.incrementPosition(val);

            }

        }

        private void decrementPosition()
        {
            if (this.position == 0)
            {
                return;
            }
            // The last label holds the newest character, which is the one being erased; erasing a
            // comma allows another one.
            if (numLBs[this.numLBs.Length - 1].Text.Equals(","))
            {
                this.pressedDot = false;
            }
            this.position--;
            // Shifts text one label right and blanks the old leftmost one. With four labels
            // ["","","1","2"] and position 2: position becomes 1, label 3 gets "1" and label 2 is
            // cleared, leaving ["","","","1"].
            for (int i = numLBs.Length - 1; i > numLBs.Length - position - 1; i--)
            {
                numLBs[i].Text = numLBs[i - 1].Text;
            }
            numLBs[this.numLBs.Length - this.position - 1].Text = "";
        }

        private void incrementPosition(string val)
        {
            if (this.position >= this.numLBs.Length)
            {
                return;
            }
            this.position++;
            // Shifts text one label left and writes val last: from ["","","","1"], entering "2"
            // makes position 2, label 2 "1" and label 3 "2".
            for (int i = numLBs.Length - this.position; i < numLBs.Length - 1; i++)
            {
                numLBs[i].Text = numLBs[i + 1].Text;

            }
            numLBs[numLBs.Length - 1].Text = val;
        }

        private void handleClick(object b_source, EventArgs p_event)
        {
            this.Focus();
            this.SuspendLayout();
            // Toggles, so a second click on a label removes the frame again.
            isFocused = !isFocused;
            this.ResumeLayout(false);
            this.Refresh();
        }

        /// <summary>
        /// Without override this hides Control.Name; the value lives only in this field and is seen
        /// only through a NumInput-typed reference.
        /// </summary>
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                this.name = value;
            }
        }


        protected override void OnPaint(PaintEventArgs e)
        {
            // Only the frame is drawn; the labels paint themselves as child controls.
            if (this.isFocused)
            {
                e.Graphics.DrawRectangle(new Pen(Color.Black), this.rc);
            }
        }

        private void panelClicked(Object obj, EventArgs ea)
        {
            this.ResumeLayout(false);
            this.Refresh();
        }

        private void panelFocused(Object obj, EventArgs ea)
        {
            isFocused = true;
        }

        private void panelUnfocused(Object obj, EventArgs ea)
        {
            isFocused = false;
        }

        private void NumberPressed(Object obj, EventArgs ea)
        {
            if (isFocused)
            {
                numLBs[1].BackColor = System.Drawing.Color.Red;

            }
        }
    }
}
