/*
 * A fixed-size dialog for editing five numeric thresholds and three service flags stored on the
 * application context. The constructor builds the controls, then setMapping pairs each
 * NumericUpDown with its SettingsData object and its error label and loads limits and values.
 * Checkbox toggles write to SettingTimeMaxSet at once. Numeric values are written only by
 * storeAll, after validate passes on OK or Save. Cancel and Restore Default refresh the controls
 * from the stored objects through reloadAll. Because the flags were already written, a flag
 * toggled before Cancel keeps its new value.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using app2.contextContr;
using storageUtils.Properties;
using static app2.contextContr.AppContext;

namespace app2.dataManipulation {
    /// <summary>
    /// Controls are placed by absolute coordinates in initGUI, and the AutoScale settings scale
    /// those coordinates with the screen DPI.
    /// </summary>
    class SettingsWindow : Form {

        private Button okBT, saveBT, cancelBT, restoreDefBT;
        private NumericUpDown timeSetNum, timeWarningNum, backFlowNum, consumpDiffNum, removeWmNum;
        private Label timeSetLB, timeWarningLB, backFlowLB, consumpDiffLB, removeRitnLB;
        private Label timeSetLB_err, timeWarningLB_err, backFlowLB_err, consumpDiffLB_err, removeRitnLB_err;

        private CheckBox serviceClrmxCB, serviceTmoutCB, serviceClrRemRitnCB;
        /// <summary>
        /// A property rather than a field, so the text is read from the language resources each
        /// time it is shown.
        /// </summary>
        private string STR_WRONG_VAL { get { return LangTags.NotValidValue; } }
        Color errColor = Color.Black;

        /// <summary>
        /// The values are the shared SettingsData objects from InstanceAC, so storeAll and
        /// restoreDef change application state directly. The second dictionary routes validation
        /// messages to the label in the same row.
        /// </summary>
        Dictionary<NumericUpDown, AppContext.SettingsData> mappingNudStructD;
        Dictionary<NumericUpDown, Label> mappingNudLbD;

        /// <summary>
        /// setMapping must run after initGUI: the controls are dictionary keys, and Dictionary.Add
        /// throws on a null key.
        /// </summary>
        public SettingsWindow() {
            SuspendLayout();
            initGUI();
            ResumeLayout(true);
            setMapping();
        }

        /// <summary>
        /// Rows are 40 px apart from y = 10. The row index starts at -1 and is pre-incremented, so
        /// the rows are 0 to 4 at y = 10, 50, 90, 130 and 170. Checkboxes take rows 5 to 7 with an
        /// extra 20 px, at y = 230, 270 and 310, which is above the buttons at 360.
        /// </summary>
        private void initGUI() {
            this.AutoScaleDimensions = new System.Drawing.SizeF( 96F,  96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoScroll = true;
            int buttonsY = 360;

            Size = new Size(480, 440);

            FormBorderStyle = FormBorderStyle.FixedDialog;
            Text = "Parametry komunikace a hlášení chyb";

            okBT = new Button();
            okBT.Click += okBT_Click;
            okBT.Location = new Point(10, buttonsY);
            okBT.Size = new Size(100, 30);
            okBT.Text = "OK";
            Controls.Add(okBT);

            saveBT = new Button();
            saveBT.Click += saveBT_Click;
            saveBT.Location = new Point(120, buttonsY);
            saveBT.Size = new Size(100, 30);
            saveBT.Text = LangTags.Save;
            Controls.Add(saveBT);

            cancelBT = new Button();
            cancelBT.Click += cancelBT_Click;
            cancelBT.Location = new Point(230, buttonsY);
            cancelBT.Size = new Size(100, 30);
            cancelBT.Text = LangTags.Cancel;
            // With DialogResult set on the button, a modal dialog closes with Cancel even without
            // the handler. The handler still runs first and reloads the controls.
            cancelBT.DialogResult = DialogResult.Cancel;
            Controls.Add(cancelBT);

            restoreDefBT = new Button();
            restoreDefBT.Click += restoreDef_Click;
            restoreDefBT.Location = new Point(340, buttonsY);
            restoreDefBT.Size = new Size(100, 30);
            restoreDefBT.Text = LangTags.RestoreDefault;
            Controls.Add(restoreDefBT);



            int itemOffset = 40;
            int itemOffset_li = -1;
            int startX = 140;
            int startY = 10;
            int startX1 = 10;
            int startX2 = 230;
            int heightY = 30;
            int widthX = 120;
            int widthX_err = 200;


            //time set time check
            timeSetNum = new NumericUpDown();
            // The assignment inside the expression moves to the next row. The label and error
            // label below reuse that index without incrementing, so all three sit on the same
            // line.
            timeSetNum.Location = new Point(startX, startY + itemOffset * (itemOffset_li = itemOffset_li + 1));
            timeSetNum.Size = new Size(80, heightY);
            Controls.Add(timeSetNum);

            timeSetLB = new Label();
            timeSetLB.Location = new Point(startX1, startY + itemOffset * itemOffset_li);
            timeSetLB.Size = new Size(widthX, heightY);
            timeSetLB.Text = LangTags.AllowedTimeDifferenceMinutes;
            Controls.Add(timeSetLB);

            timeSetLB_err = new Label();
            timeSetLB_err.Location = new Point(startX2, startY + itemOffset * itemOffset_li);
            timeSetLB_err.Size = new Size(widthX_err, heightY);
            timeSetLB_err.Text = "";
            timeSetLB_err.ForeColor = errColor;
            Controls.Add(timeSetLB_err);


            timeWarningNum = new NumericUpDown();
            timeWarningNum.Location = new Point(startX, startY + itemOffset * (itemOffset_li = itemOffset_li + 1));
            timeWarningNum.Size = new Size(80, heightY);
            Controls.Add(timeWarningNum);

            timeWarningLB = new Label();
            timeWarningLB.Location = new Point(startX1, startY + itemOffset * itemOffset_li);
            timeWarningLB.Size = new Size(widthX, heightY);
            timeWarningLB.Text = LangTags.NotCorrectedTimeDifferenceMinutes;
            Controls.Add(timeWarningLB);

            timeWarningLB_err = new Label();
            timeWarningLB_err.Location = new Point(startX2, startY + itemOffset * itemOffset_li);
            timeWarningLB_err.Size = new Size(widthX_err, heightY);
            timeWarningLB_err.Text = "";
            timeWarningLB_err.ForeColor = errColor;
            Controls.Add(timeWarningLB_err);

            
            backFlowNum = new NumericUpDown();
            backFlowNum.Location = new Point(startX, startY + itemOffset * (itemOffset_li = itemOffset_li + 1));
            backFlowNum.Size = new Size(80, heightY);
            Controls.Add(backFlowNum);

            backFlowLB = new Label();
            backFlowLB.Location = new Point(startX1, startY + itemOffset * itemOffset_li);
            backFlowLB.Size = new Size(widthX, heightY);
            backFlowLB.Text = LangTags.BackFlowLitres;
            Controls.Add(backFlowLB);

            backFlowLB_err = new Label();
            backFlowLB_err.Location = new Point(startX2, startY + itemOffset * itemOffset_li);
            backFlowLB_err.Size = new Size(widthX_err, heightY);
            backFlowLB_err.Text = "";
            backFlowLB_err.ForeColor = errColor;
            Controls.Add(backFlowLB_err);


            consumpDiffNum = new NumericUpDown();
            consumpDiffNum.Location = new Point(startX, startY + itemOffset * (itemOffset_li = itemOffset_li + 1));
            consumpDiffNum.Size = new Size(80, heightY);
            Controls.Add(consumpDiffNum);

            consumpDiffLB = new Label();
            consumpDiffLB.Location = new Point(startX1, startY + itemOffset * itemOffset_li);
            consumpDiffLB.Size = new Size(widthX, heightY);
            consumpDiffLB.Text = LangTags.MonthConsumptionDifferenceLitres;
            Controls.Add(consumpDiffLB);

            consumpDiffLB_err = new Label();
            consumpDiffLB_err.Location = new Point(startX2, startY + itemOffset * itemOffset_li);
            consumpDiffLB_err.Size = new Size(widthX_err, heightY);
            consumpDiffLB_err.Text = "";
            consumpDiffLB_err.ForeColor = errColor;
            Controls.Add(consumpDiffLB_err);

            removeWmNum = new NumericUpDown();
            removeWmNum.Location = new Point(startX, startY + itemOffset * (itemOffset_li = itemOffset_li + 1));
            removeWmNum.Size = new Size(80, heightY);
            Controls.Add(removeWmNum);

            removeRitnLB = new Label();
            removeRitnLB.Location = new Point(startX1, startY + itemOffset * itemOffset_li);
            removeRitnLB.Size = new Size(widthX, heightY);
            removeRitnLB.Text = LangTags.AllowedTimeElectronicSealingBreakingSeconds;
            Controls.Add(removeRitnLB);

            removeRitnLB_err = new Label();
            removeRitnLB_err.Location = new Point(startX2, startY + itemOffset * itemOffset_li);
            removeRitnLB_err.Size = new Size(widthX_err, heightY);
            removeRitnLB_err.Text = "";
            removeRitnLB_err.ForeColor = errColor;
            Controls.Add(removeRitnLB_err);


            serviceClrmxCB = new CheckBox();
            serviceClrmxCB.CheckStateChanged += checkStateChanged_Event;
            serviceClrmxCB.Location = new Point(startX, startY + 20 + itemOffset * (itemOffset_li = itemOffset_li + 1));
            serviceClrmxCB.Size = new Size(120, heightY);
            serviceClrmxCB.Text = LangTags.MaximumZeroing;
            Controls.Add(serviceClrmxCB);

            serviceTmoutCB = new CheckBox();
            serviceTmoutCB.CheckStateChanged += checkStateChanged_Event;
            serviceTmoutCB.Location = new Point(startX, startY + 20 + itemOffset * (itemOffset_li = itemOffset_li + 1));
            serviceTmoutCB.Size = new Size(120, heightY);
            serviceTmoutCB.Text = LangTags.CheckingAndSettingTime;
            Controls.Add(serviceTmoutCB);

            serviceClrRemRitnCB = new CheckBox();
            // The false set here is replaced by the stored flag in setNudParamAll.
            serviceClrRemRitnCB.Checked = false;
            serviceClrRemRitnCB.CheckStateChanged += checkStateChanged_Event;
            serviceClrRemRitnCB.Location = new Point(startX, startY + 20 + itemOffset * (itemOffset_li = itemOffset_li + 1));
            serviceClrRemRitnCB.Size = new Size(120, heightY);
            serviceClrRemRitnCB.Text = LangTags.IndicatorRITNRemovalZeroing;
            Controls.Add(serviceClrRemRitnCB);

        }


        /// <summary>
        /// Builds both lookups from the same five controls, then loads them. Each control therefore
        /// appears in both dictionaries, which validate and the loaders rely on.
        /// </summary>
        private void setMapping() {

            mappingNudStructD = new Dictionary<NumericUpDown, SettingsData>();

            mappingNudStructD.Add(timeSetNum, AppContext.InstanceAC.SettingTimeMaxSet);
            mappingNudStructD.Add(timeWarningNum, AppContext.InstanceAC.SettingTimeWarning);
            mappingNudStructD.Add(backFlowNum, AppContext.InstanceAC.SettingBackFlow);
            mappingNudStructD.Add(consumpDiffNum, AppContext.InstanceAC.SettingConsumpDiff);
            mappingNudStructD.Add(removeWmNum, AppContext.InstanceAC.SettingWmRemoved);

            mappingNudLbD = new Dictionary<NumericUpDown, Label>();
            mappingNudLbD.Add(timeSetNum, timeSetLB_err);
            mappingNudLbD.Add(timeWarningNum, timeWarningLB_err);
            mappingNudLbD.Add(backFlowNum, backFlowLB_err);
            mappingNudLbD.Add(consumpDiffNum, consumpDiffLB_err);
            mappingNudLbD.Add(removeWmNum, removeRitnLB_err);
            setNudParamAll();
        }


        /// <summary>
        /// One way only: it disables the maximum-reset checkbox when the context forbids the
        /// command, and never enables it again.
        /// </summary>
        public void updateMaxReset() {
            if (!AppContext.InstanceAC.AllowMaxResetCMD) {
                if (serviceClrmxCB.Enabled) {
                    serviceClrmxCB.Enabled = false;
                }
            }
            
        }

        /// <summary>
        /// Validate, store, reload, recheck and close, in that order. displayCurrent runs after
        /// Close so the main view refreshes with the new thresholds. An invalid value leaves the
        /// dialog open with its error label set.
        /// </summary>
        private void okBT_Click(Object sender, EventArgs e) {
            if (validate()) {
                storeAll();
                reloadAll();
                ControllContext.InstanceCC.recheckAll();
                DialogResult = DialogResult.OK;
                Close();
                ControllContext.InstanceCC.displayCurrent();
           }
        }

        /// <summary>
        /// Same as OK but keeps the dialog open and skips the recheck.
        /// </summary>
        private void saveBT_Click(Object sender, EventArgs e) {
            if (validate()) {
                storeAll();
                reloadAll();
            }
        }


        /// <summary>
        /// Discards unsaved numeric edits by copying the stored values back into the controls
        /// before closing.
        /// </summary>
        private void cancelBT_Click(Object sender, EventArgs e) {
            reloadAll();
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void restoreDef_Click(Object sender, EventArgs e) {
            restoreDef();
        }

        /// <summary>
        /// Only the five numeric settings are reset, on the shared objects themselves. The three
        /// flags keep their values, and reloadAll then shows the result.
        /// </summary>
        private void restoreDef() {
            AppContext.InstanceAC.SettingTimeMaxSet.restoreDefault();
            AppContext.InstanceAC.SettingTimeWarning.restoreDefault();
            AppContext.InstanceAC.SettingBackFlow.restoreDefault();
            AppContext.InstanceAC.SettingConsumpDiff.restoreDefault();
            AppContext.InstanceAC.SettingWmRemoved.restoreDefault();
            reloadAll();
        }

        /// <summary>
        /// Minimum and Maximum are set before Value because the NumericUpDown.Value setter throws
        /// ArgumentOutOfRangeException outside that range. For limits 0 and 60, the error label
        /// gets "min: 0, max:60, " followed by the default text.
        /// </summary>
        private void setNudParamAll() {
            foreach (NumericUpDown nud in mappingNudStructD.Keys) {
                nud.Minimum = (decimal)mappingNudStructD[nud].Min;
                nud.Maximum = (decimal)mappingNudStructD[nud].Max;
                nud.Value = (decimal)mappingNudStructD[nud].ActualVal;
                nud.Increment = (decimal)mappingNudStructD[nud].Step;
                mappingNudLbD[nud].Text += "min: " + nud.Minimum + ", max:" + nud.Maximum + ", " + LangTags.Default + ": " + mappingNudStructD[nud].DefVal;
            }
            serviceClrmxCB.Checked = InstanceAC.SettingTimeMaxSet.Clrmx;
            serviceTmoutCB.Checked = InstanceAC.SettingTimeMaxSet.Tmout;
            serviceClrRemRitnCB.Checked = InstanceAC.SettingTimeMaxSet.ClrRemRitn;
        }

        /// <summary>
        /// Floats are written back through getVal. The flags are copied again, although the
        /// checkbox handler has already stored them.
        /// </summary>
        private void storeAll() {
            foreach (NumericUpDown nud in mappingNudStructD.Keys) {
                mappingNudStructD[nud].ActualVal = getVal(nud.Value);
            }
            InstanceAC.SettingTimeMaxSet.Clrmx = serviceClrmxCB.Checked;
            InstanceAC.SettingTimeMaxSet.Tmout = serviceTmoutCB.Checked;
            InstanceAC.SettingTimeMaxSet.ClrRemRitn = serviceClrRemRitnCB.Checked;
        }

        /// <summary>
        /// Convert.ToDecimal on a stored value outside the control's Minimum to Maximum range makes
        /// the Value setter throw.
        /// </summary>
        private void reloadAll() {
            foreach (NumericUpDown nud in mappingNudStructD.Keys) {
                nud.Value = Convert.ToDecimal(mappingNudStructD[nud].ActualVal);
            }
            serviceClrmxCB.Checked = InstanceAC.SettingTimeMaxSet.Clrmx;
            serviceTmoutCB.Checked = InstanceAC.SettingTimeMaxSet.Tmout;
            serviceClrRemRitnCB.Checked = InstanceAC.SettingTimeMaxSet.ClrRemRitn;
        }

        private void valChanged_Event(Object sender, EventArgs e) { //not used
            validateNUD(sender as NumericUpDown);
        }

        private void shown_Event(Object sender, EventArgs e) {
            setMapping();
        }

        /// <summary>
        /// CheckStateChanged fires for programmatic changes too, so setNudParamAll and reloadAll
        /// writing Checked store the same flag value back into the context.
        /// </summary>
        private void checkStateChanged_Event(Object sender, EventArgs e) {
            if (serviceClrmxCB == (CheckBox)sender) {
                AppContext.InstanceAC.SettingTimeMaxSet.Clrmx = serviceClrmxCB.Checked;
            } else if (serviceTmoutCB == (CheckBox)sender) {
                AppContext.InstanceAC.SettingTimeMaxSet.Tmout = serviceTmoutCB.Checked;
            } else if (serviceClrRemRitnCB == (CheckBox)sender) {
                AppContext.InstanceAC.SettingTimeMaxSet.ClrRemRitn = serviceClrRemRitnCB.Checked;
            }
        }


        /// <summary>
        /// Checks a single control against its SettingsData rule and sets or clears only that row's
        /// error label.
        /// </summary>
        private void validateNUD(NumericUpDown nud) {
            if (!(mappingNudStructD[nud].validateVal(decimal.ToSingle(nud.Value)))) {
                mappingNudLbD[nud].Text = STR_WRONG_VAL;
            } else {
                mappingNudLbD[nud].Text = "";
            }
        }
        /// <summary>
        /// The loop checks every control even after one fails and combines the results with &amp;=,
        /// so each bad field is marked in a single pass.
        /// </summary>
        private bool validate() {
            bool valid = true;
            foreach (NumericUpDown nud in mappingNudStructD.Keys) {
                bool tempBl = mappingNudStructD[nud].validateVal(getVal(nud.Value));
                valid &= tempBl;
                if (!tempBl) {
                    mappingNudLbD[nud].Text = STR_WRONG_VAL;
                }
            }
            return valid;
        }

        private void clearErrLB() {
            timeSetLB_err.Text = "";
            timeWarningLB_err.Text = "";
            backFlowLB_err.Text = "";
            consumpDiffLB_err.Text = "";
        }

        /// <summary>
        /// decimal to float can round, for example 0.1m becomes the nearest float to 0.1.
        /// Validation and storage both use this same conversion.
        /// </summary>
        private float getVal(decimal dec) {
            return (float)dec;
        }



    }
}
