/*
 * Builds a settings form from a list of export setting items. Each item supplies its own checkbox,
 * which is stacked in a column, and a single button stores a property through the shared
 * controller context and closes the form.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using app2.contextContr;
using app2.dataManipulation;

using storageUtils;
using storageUtils.Properties;

namespace app_odmerovaFullFR.customGui
{
    class SetExportTypePanel : Form
    {
        /// <summary>
        /// The list is kept as passed in, so the save handler sees the same items the checkboxes
        /// were taken from.
        /// </summary>
        private List<AppContext.ExportSettingItem> exportLangMappingL;

        private Button closeB;

        public SetExportTypePanel(List<AppContext.ExportSettingItem> exportLangMappingL)
        {

            this.exportLangMappingL = exportLangMappingL;

            initPanel();
        }


        private void initPanel()
        {
            int lineX = 10;
            int lineSpaceY = 40;
            int rownum = 0;
            int close_buttonX = 280;
            int close_buttonY = 30;
            int cbX = 460;
            int cbY = 35;

            base.Bounds.Offset(5, 5);

            Height = 400;

            Width = 480;

            closeB = new Button();
            closeB.Text = LangTags.CloseAndSave;
            closeB.Click += new EventHandler(saveAndCloseB_Click);
            closeB.Size = new System.Drawing.Size(close_buttonX, close_buttonY);
            closeB.Location = new System.Drawing.Point(10, 280);

            Controls.Add(closeB);

            foreach (AppContext.ExportSettingItem exportSetting in exportLangMappingL)
            {
                CheckBox cb = exportSetting.getCheckBox();
                // Each row sits lineSpaceY below the previous one; for example, the third item
                // (rownum 2) lands at y = 2 * 40 = 80.
                cb.Location = new System.Drawing.Point(lineX, rownum++ * lineSpaceY);
                cb.Size = new System.Drawing.Size(cbX, cbY);

                Controls.Add(cb);
            }
        }
        private void saveAndCloseB_Click(Object sender, EventArgs e)
        {
            // The property value is whatever the list's ToString returns.
            ControllContext.InstanceCC.Properties.setProperty("exportsForIcon", exportLangMappingL.ToString());
           
            Close();
        }
      }
}
