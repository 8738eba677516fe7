/*
 * Shows a small entry dialog as a panel: a caption label, a text box and Ok and Cancel buttons
 * stacked in three rows. Ok accepts only text that parses as an int, then hands it with DeviceID
 * to controllContext.saveManualAddress. A non-null reply is shown in the text box, while null
 * closes the panel by removing it from its parent and clears DeviceID. Cancel removes the panel
 * without saving.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Redas;
using app2.contextContr;
using System.Drawing;
using storageUtils;

namespace app2.customGui
{
    class SingleInputPanel : Panel
    {
        private TextBox dataTB;

        private Button okBT;
        private Button stornoBT;

        private Label signLB;

        string signLBText;

        string deviceID;

        int height;
        int width;
        int halfWidth;
        ControllContext controllContext;
        public SingleInputPanel(string signLBText, ControllContext controllContext)
        {
            this.height = 50;
            this.width = 180;
            this.halfWidth = 90;

            this.controllContext = controllContext;
            this.signLBText = signLBText;
            
            this.SuspendLayout();
            this.Location = new Point(50, 40);
            // Rows are height tall under a 20-pixel margin: with height 50 and width 180 the panel
            // is 220 by 190, with the label at y 20, the text box at y 70 and the buttons at y
            // 120.
            this.Size = new Size(40 + width, 40 + 3 * height);
            //adding the info label
            signLB = new Label();
            signLB.Text = signLBText;
            signLB.Font = AppContext.FONT2;
            signLB.BackColor = Color.LightGray;
            signLB.Location = new Point(20, 20);
            signLB.Size = new Size(width, height);

            //adding the first num box
            dataTB = new TextBox();

            dataTB.Location = new Point(20, 20 + height);
            dataTB.Size = new Size(width, height);


            okBT = new Button();
            okBT.Text = "Ok";
            okBT.Location = new Point(20, 20 + height + height);
            okBT.Click += new EventHandler(this.SaveAddress_Click);
            okBT.BackColor = Color.LightBlue;

            okBT.Size = new Size(halfWidth - 1, height);

            stornoBT = new Button();
            stornoBT.Text = "Cancel";
            // Each button is halfWidth minus one, 89 pixels wide, so Cancel starts at x 109 right
            // after Ok.
            stornoBT.Location = new Point(20 + halfWidth - 1, 20 + height + height);
            stornoBT.Click += new EventHandler(this.cancel_Click);
            stornoBT.BackColor = Color.LightBlue;
            stornoBT.Size = new Size(halfWidth - 1, height);
 
            this.BackColor = Color.LemonChiffon;
            this.Controls.Add(signLB);
            this.Controls.Add(dataTB);
            this.Controls.Add(okBT);
            this.Controls.Add(stornoBT);

            this.ResumeLayout(false);
        }

        public void setTextBoxMaxLength(int length)
        {
            // Caps how many characters the user can type into the text box.
            this.dataTB.MaxLength = length;
        }
        private void SaveAddress_Click(Object obj, EventArgs ea)
        {

            string address = dataTB.Text;
            try
            {
                if (address != null)
                {
                    // The parse result is discarded; the call only rejects text such as "12a" or
                    // an empty box by throwing, which lands in the catch below.
                    int.Parse(address);
                    string output;
                    if ((output = this.controllContext.saveManualAddress(dataTB.Text, deviceID)) != null)
                    {
                        // A non-null reply replaces the typed text and the panel stays open.
                        this.dataTB.Text = output;
                    }
                    else
                    {
                        this.dataTB.Text = "";
                        this.Parent.Controls.Remove(this);
                        this.deviceID = null;
                    }
                }


            }
            catch (Exception e1)
            {
                // Catches any failure in the try, including one from saveManualAddress, and
                // replaces the typed text with the localized wrong-format message.
                this.dataTB.Text = storageUtils.Properties.LangTags.WrongFormat;
            }

        }

        private void cancel_Click(Object obj, EventArgs ea)
        {
            this.Parent.Controls.Remove(this);
        }


        public string DeviceID
        {
            get
            {
                return deviceID;
            }
            set
            {
                this.deviceID = value;
            }

        }


    }
}
