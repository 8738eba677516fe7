/*
 * Builds the main window: a list area filled by setList, a bottom row of image buttons plus an
 * e-mail button, a status line, a read-only info box, and a menu that starts every job. Handlers
 * call the ControllContext and AdapterCheck singletons for readings and service commands, and one
 * MultiExportThread for exports. Reading and service runs share
 * ControllContext.InstanceCC.MeasureInProgress as a busy flag. beginRun sets the flag and locks
 * the UP, DOWN and RECORD buttons; enableButtons clears it and unlocks them. The text setters
 * marshal onto the UI thread, so worker threads may call them.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using app2.contextContr;
using app2.dataManipulation;
using app_odmerovaFullFR.customGui;
using app_odmerovaFullFR.dataManipulation.workerThreads;
using storageUtils.Properties;

namespace app2
{
    /// <summary>
    /// Main window: the list of the current level, the UP/DOWN/RECORD/RECORD_STOP/EXPORT buttons,
    /// the bottom info line, the info window and the menu from which every job is started.
    /// </summary>
    class MainPanel : Form, DisplayStateMyI
    {
        Panel listPanel;
        Panel buttonsPanel;
        Label bottomInfoLB;
        TextBox infoTB;
        MyImageButton upBT, downBT, recordBT, recordStopBT;
        Button emailBT;
        ListView currentList;
        /// <summary>
        /// One export thread serves the EXPORT button, the e-mail button and all the export menu
        /// entries; each launch gets a fresh StateHolderMy.
        /// </summary>
        MultiExportThread exportThread = new MultiExportThread();

        public MainPanel()
        {
            // Layout is suspended here and resumed at the end of the constructor, so docking is
            // computed once, after every control and the menu are in place.
            this.SuspendLayout();
            this.ClientSize = new Size(480, 600);
            this.BackColor = Color.FromArgb(192, 255, 255);
            this.Font = new Font("Arial", 10F);

            listPanel = new Panel();
            listPanel.Dock = DockStyle.Fill;

            upBT = addButton(AppContext.IMG_GO_UP, AppContext.UP_BT, (s, e) => ControllContext.InstanceCC.goUp());
            // DOWN hands filterItem_Clicked whatever list setList last installed, together with
            // the click arguments.
            downBT = addButton(AppContext.IMG_GO_DOWN, AppContext.DOWN_BT, (s, e) => ControllContext.InstanceCC.filterItem_Clicked(currentList, e));
            recordBT = addButton(AppContext.IMG_RECORD, AppContext.RECORD_BT, (s, e) => startReading());
            recordStopBT = addButton(AppContext.IMG_RECORD_STOP, AppContext.RECORD_STOP_BT, (s, e) => stopReading());
            MyImageButton exportBT = addButton(AppContext.IMG_EXPORT, AppContext.EXPORT_BT, (s, e) => runExports());
            // The e-mail button starts disabled. Index 0 of EmailGuiElements stores it, so code
            // elsewhere can switch it on, as it does once the login has e-mail settings.
            emailBT = new Button();
            emailBT.Text = "@";
            emailBT.Size = new Size(56, 56);
            emailBT.Enabled = false;
            emailBT.Click += (s, e) => runExport(ControllContext.InstanceCC.EmailExport);
            buttonsPanel = new FlowLayoutPanel();
            buttonsPanel.Dock = DockStyle.Bottom;
            buttonsPanel.Height = 62;
            buttonsPanel.Controls.AddRange(new Control[] { upBT, downBT, recordBT, recordStopBT, exportBT, emailBT });

            bottomInfoLB = new Label();
            bottomInfoLB.Dock = DockStyle.Bottom;
            bottomInfoLB.Height = 24;
            bottomInfoLB.BackColor = Color.White;

            infoTB = new TextBox();
            infoTB.Multiline = true;
            infoTB.ReadOnly = true;
            infoTB.ScrollBars = ScrollBars.Vertical;
            infoTB.Dock = DockStyle.Bottom;
            infoTB.Height = 110;

            // WinForms docks controls from the last one added to the first. The info box therefore
            // takes the very bottom, with the status line above it and the buttons above that. The
            // Fill panel, added first, gets what is left.
            this.Controls.Add(listPanel);
            this.Controls.Add(buttonsPanel);
            this.Controls.Add(bottomInfoLB);
            this.Controls.Add(infoTB);

            MainMenu mainMenu = new MainMenu();
            MenuItem menu = new MenuItem(LangTags.Menu);
            MenuItem shortCmdMI = new MenuItem("Short commands");
            // The stored property "1" means checked; any other stored text leaves the item
            // unchecked.
            shortCmdMI.Checked = ControllContext.InstanceCC.Properties.getProperty(AppContext.CODE_SHORT_CMD_ON).Equals("1");
            shortCmdMI.Click += (s, e) =>
            {
                // Each click flips the check mark and writes "1" or "0" back, so the choice
                // survives a restart.
                shortCmdMI.Checked = !shortCmdMI.Checked;
                ControllContext.InstanceCC.Properties.setProperty(AppContext.CODE_SHORT_CMD_ON, shortCmdMI.Checked ? "1" : "0");
            };
            // AppContext stores the menu item itself, not a copy of its state, so readers of
            // ShortCmdOn always see the current check mark.
            AppContext.InstanceAC.ShortCmdOn = shortCmdMI;
            MenuItem encryptionOffMI = new MenuItem(LangTags.PermitDecryptedFileExport);
            encryptionOffMI.Enabled = false;
            // This item starts disabled, and clicking it only flips its check mark; AppContext
            // keeps the item, not a flag.
            encryptionOffMI.Click += (s, e) => encryptionOffMI.Checked = !encryptionOffMI.Checked;
            AppContext.InstanceAC.TurnEncryptionOffByMeasure = encryptionOffMI;
            MenuItem emailMI = new MenuItem(LangTags.ExportDataOverEmail, (s, e) => runExport(ControllContext.InstanceCC.EmailExport));
            emailMI.Enabled = false;
            MenuItem exportMI = new MenuItem(LangTags.ExportDataType);
            // Each export setting gets its own submenu entry. Since C# 5 a foreach variable is
            // fresh on every pass, so each lambda runs its own item.
            foreach (AppContext.ExportSettingItem item in AppContext.InstanceAC.ExportIconSettingsList)
            {
                exportMI.MenuItems.Add(new MenuItem(item.Message, (s, e) => runExport(item)));
            }
            MenuItem hideUnitsMI = new MenuItem(LangTags.NotDisplayUnitsInExportedData);
            hideUnitsMI.Checked = AppContext.InstanceAC.HideUnitsInExport;
            // The chained assignment flips the check mark and copies the new value into
            // HideUnitsInExport in one step.
            hideUnitsMI.Click += (s, e) => AppContext.InstanceAC.HideUnitsInExport = hideUnitsMI.Checked = !hideUnitsMI.Checked;
            exportMI.MenuItems.Add(hideUnitsMI);
            // The settings dialog is modal and receives the same list instance that runExports
            // filters.
            exportMI.MenuItems.Add(new MenuItem(LangTags.ExportDataIconSetting, (s, e) => new SetExportTypePanel(AppContext.InstanceAC.ExportIconSettingsList).ShowDialog(this)));
            exportMI.MenuItems.Add(new MenuItem(LangTags.DeleteOldData, (s, e) => deleteOldData()));
            AppContext.InstanceAC.EmailGuiElements[0] = emailBT;
            AppContext.InstanceAC.EmailGuiElements[1] = emailMI;
            MenuItem serviceMI = new MenuItem(LangTags.ServiceCmds);
            // All three service commands go through startService and so share the busy check of
            // beginRun.
            serviceMI.MenuItems.AddRange(new MenuItem[] {
                new MenuItem(LangTags.TimeSetting, (s, e) => startService(Redas.All.ClassLibrary.Comunication.RedasMeter.eCommand.TIME_SET)),
                new MenuItem("Reset", (s, e) => startService(Redas.All.ClassLibrary.Comunication.RedasMeter.eCommand.RESET)),
                new MenuItem(LangTags.RFAddressChange, (s, e) => startService(Redas.All.ClassLibrary.Comunication.RedasMeter.eCommand.DEVICE_ADRESS_CHANGE)) });
            menu.MenuItems.AddRange(new MenuItem[] {
                new MenuItem(LangTags.Read, (s, e) => startReading()),
                new MenuItem(LangTags.ReadingTermination, (s, e) => stopReading()),
                serviceMI,
                new MenuItem(LangTags.ManualReading, (s, e) => showManualReading()),
                new MenuItem(LangTags.ManualRfAddressSetting, (s, e) => showManualAddress()),
                new MenuItem(LangTags.ErrorValuesSetting, (s, e) => showSettings()),
                new MenuItem(LangTags.PortDetection, (s, e) => AdapterCheck.InstanceAC.detectAdapter(listPanel)),
                new MenuItem(LangTags.AvailableComPorts, (s, e) => ControllContext.InstanceCC.checkComPorts()),
                exportMI, emailMI, shortCmdMI, encryptionOffMI,
                new MenuItem(LangTags.Close, (s, e) => Close()) });
            mainMenu.MenuItems.Add(menu);
            this.Menu = mainMenu;
            this.ResumeLayout(true);
        }

        /// <summary>
        /// Creates an image button from the given image, names it and attaches the click handler;
        /// the caller adds it to a panel.
        /// </summary>
        MyImageButton addButton(string image, string name, EventHandler click)
        {
            MyImageButton bt = new MyImageButton(image);
            bt.Name = name;
            bt.Click += click;
            return bt;
        }

        /// <summary>Replaces the list shown.</summary>
        public void setList(ListView lv)
        {
            // The old list is removed from the panel without being disposed. currentList is
            // updated next, so the buttons and selectedDeviceID act on the new list. Focus gives
            // the new list the keyboard.
            listPanel.SuspendLayout();
            listPanel.Controls.Clear();
            listPanel.Controls.Add(lv);
            listPanel.ResumeLayout(true);
            currentList = lv;
            lv.Focus();
        }

        public void setBottomInfo(string text)
        {
            // These three setters go through runOnUi, so reading and export threads can call them.
            runOnUi(() => bottomInfoLB.Text = text);
        }

        public void infoWindowAdd(string line)
        {
            runOnUi(() => infoTB.AppendText(line + "\r\n"));
        }

        public void infoWindowSet(string text)
        {
            runOnUi(() => infoTB.Text = text);
        }

        /// <summary>
        /// On a foreign thread, BeginInvoke queues the action and returns without waiting. Queued
        /// calls run on the UI thread in the order they were made, but after this call returns. On
        /// the UI thread the action runs at once.
        /// </summary>
        void runOnUi(MethodInvoker action)
        {
            if (InvokeRequired)
            {
                BeginInvoke(action);
            }
            else
            {
                action();
            }
        }

        /// <summary>Gives the buttons back after a reading or a service command.</summary>
        public void enableButtons()
        {
            // This is the counterpart of beginRun, and it runs on the UI thread whoever calls it.
            // RECORD_STOP is never locked, so it is not touched here.
            runOnUi(() =>
            {
                ControllContext.InstanceCC.MeasureInProgress = false;
                upBT.Enabled = downBT.Enabled = recordBT.Enabled = true;
            });
        }

        /// <summary>
        /// Reads the devices of the current level, or of the selected rows: with the adapter check
        /// on, through AdapterCheck, else at once.
        /// </summary>
        void startReading()
        {
            // beginRun already locked the buttons and set the busy flag when it returns a list.
            // When it returns null, nothing has changed and no message is written.
            ArrayList addrDec = beginRun();
            if (addrDec == null)
            {
                return;
            }
            infoWindowAdd(AppContext.BOTTON_INFO_REC_START);
            // With the adapter check on, AdapterCheck gets the list panel and the addresses. With
            // it off, the measurement starts directly on the same addresses.
            if (AppContext.InstanceAC.CheckComPorts)
            {
                AdapterCheck.InstanceAC.initCheckAdapter(listPanel, addrDec);
            }
            else
            {
                ControllContext.InstanceCC.startMeasure(addrDec);
            }
        }

        /// <summary>Runs a service command on the devices of the current level, or of the selected rows.</summary>
        void startService(Redas.All.ClassLibrary.Comunication.RedasMeter.eCommand command)
        {
            ArrayList addrDec = beginRun();
            if (addrDec != null)
            {
                // Service commands always go through AdapterCheck, whatever the CheckComPorts
                // setting.
                AdapterCheck.InstanceAC.initServiceCmd(command, listPanel, addrDec);
            }
        }

        /// <summary>The devices for a run, with the buttons locked; null when there are none or a run goes on.</summary>
        ArrayList beginRun()
        {
            // The busy check comes after the addresses are fetched. An empty level, or a run in
            // progress, returns null before any button or flag changes. Example: three addresses
            // with no run going locks the buttons, sets the flag and returns the three; a second
            // click then gets null.
            ArrayList addrDec = ControllContext.InstanceCC.getDevicesAddrForLevel(currentList);
            if (addrDec.Count == 0 || ControllContext.InstanceCC.MeasureInProgress)
            {
                return null;
            }
            upBT.Enabled = downBT.Enabled = recordBT.Enabled = false;
            ControllContext.InstanceCC.MeasureInProgress = true;
            return addrDec;
        }

        void stopReading()
        {
            // Stopping only clears the shared flag and logs a line; the buttons stay locked until
            // enableButtons runs.
            if (ControllContext.InstanceCC.MeasureInProgress)
            {
                ControllContext.InstanceCC.MeasureInProgress = false;
                infoWindowAdd(AppContext.BOTTON_INFO_REC_STOP);
            }
        }

        /// <summary>The device chosen: the selected row of the device list, or the device shown.</summary>
        string selectedDeviceID()
        {
            AppContext ac = AppContext.InstanceAC;
            // On the device list, the first selected row's text is the id.
            if (ac.StateCurrent == StateScreen.MeasureDevices && currentList.SelectedItems.Count > 0)
            {
                return currentList.SelectedItems[0].Text;
            }
            // This relies on the order of StateScreen values: any screen after MeasureDevices, up
            // to and including MeasureDetail, shows one device, whose number AppContext holds.
            // Every other case puts the selection error on the status line and returns null.
            if (ac.StateCurrent > StateScreen.MeasureDevices && ac.StateCurrent <= StateScreen.MeasureDetail)
            {
                return ac.DeviceNumber;
            }
            setBottomInfo(AppContext.BOTTON_INFO_ERR_SELECT);
            return null;
        }

        /// <summary>A field for each manual code of the chosen device's type, with save and cancel.</summary>
        void showManualReading()
        {
            string id = selectedDeviceID();
            // Each row of codes holds the code at [0] and its label at [1]. A null id or a null
            // code table leaves the method with no panel shown.
            string[][] codes = id == null ? null : ControllContext.InstanceCC.getManualMeasureCodes(id);
            if (codes == null)
            {
                return;
            }
            Panel p = new Panel();
            // The panel is an overlay on the form itself, 60 pixels plus 30 per code. Example: 3
            // codes give a height of 150, fields at y 30, 60 and 90, and the buttons at y 120.
            p.Bounds = new Rectangle(20, 20, 340, 60 + codes.Length * 30);
            p.BackColor = Color.LemonChiffon;
            p.BorderStyle = BorderStyle.FixedSingle;
            Label title = new Label();
            title.Bounds = new Rectangle(5, 5, 330, 20);
            title.Text = AppContext.MANUAL_MEASURE + ": " + id;
            p.Controls.Add(title);
            TextBox[] fields = new TextBox[codes.Length];
            for (int i = 0; i < codes.Length; i++)
            {
                Label lb = new Label();
                lb.Bounds = new Rectangle(5, 30 + i * 30, 180, 24);
                lb.Text = codes[i][1] + " (" + codes[i][0] + ")";
                fields[i] = new TextBox();
                fields[i].Bounds = new Rectangle(190, 30 + i * 30, 140, 24);
                p.Controls.Add(lb);
                p.Controls.Add(fields[i]);
            }
            Button saveBT = new Button();
            saveBT.Bounds = new Rectangle(5, 30 + codes.Length * 30, 160, 26);
            saveBT.Text = AppContext.SAVE_BT;
            saveBT.Click += (s, e) =>
            {
                System.Collections.Generic.Dictionary<string, string> values = new System.Collections.Generic.Dictionary<string, string>();
                double d;
                for (int i = 0; i < codes.Length; i++)
                {
                    // Every field must parse as a number in the app's number format. An empty or
                    // wrong field stops the save at the first failure, shows WrongFormat and
                    // leaves the panel open, with nothing stored.
                    if (!double.TryParse(fields[i].Text, System.Globalization.NumberStyles.Float, AppContext.InstanceAC.NFI, out d))
                    {
                        setBottomInfo(LangTags.WrongFormat);
                        return;
                    }
                    // The typed text is stored, not the parsed double, keyed by the code at [0].
                    values[codes[i][0]] = fields[i].Text;
                }
                // The overlay is removed before the save call, so it is gone whatever the save
                // does.
                Controls.Remove(p);
                ControllContext.InstanceCC.saveManualMeasure(id, values);
            };
            Button cancelBT = new Button();
            cancelBT.Bounds = new Rectangle(170, 30 + codes.Length * 30, 160, 26);
            cancelBT.Text = AppContext.STR_CANCEL;
            cancelBT.Click += (s, e) =>
            {
                Controls.Remove(p);
                setBottomInfo(AppContext.BOTTON_INFO_MM_CANCELED);
            };
            p.Controls.Add(saveBT);
            p.Controls.Add(cancelBT);
            Controls.Add(p);
            // BringToFront lifts the overlay above the docked list and panels.
            p.BringToFront();
        }

        void showManualAddress()
        {
            string id = selectedDeviceID();
            if (id != null)
            {
                // Same overlay pattern as manual reading: the input panel gets the chosen device
                // id and is added on top of the form.
                customGui.SingleInputPanel p = new customGui.SingleInputPanel(LangTags.ManualRfAddressSetting, ControllContext.InstanceCC);
                p.DeviceID = id;
                Controls.Add(p);
                p.BringToFront();
            }
        }

        void showSettings()
        {
            SettingsWindow settings = new SettingsWindow();
            // The maximum-reset part of the settings is refreshed before the modal dialog opens.
            settings.updateMaxReset();
            settings.ShowDialog(this);
        }

        /// <summary>Runs the exports chosen for the EXPORT button one after another.</summary>
        void runExports()
        {
            // Only items whose isOn is true run, in list order; with none chosen, nothing is
            // launched. TotalJobs is the number chosen, for example 2 when two boxes are checked.
            System.Collections.Generic.List<AppContext.ExportSettingItem> chosen = AppContext.InstanceAC.ExportIconSettingsList.Where(i => i.isOn()).ToList();
            if (chosen.Count > 0)
            {
                exportThread.launchMultipleExports(chosen, this, new StateHolderMy { TotalJobs = chosen.Count });
            }
        }

        void runExport(AppContext.ExportSettingItem item)
        {
            // Any single item, the e-mail export included, runs as a batch of one job.
            exportThread.launchSingleExport(item, this, new StateHolderMy { TotalJobs = 1 });
        }

        void deleteOldData()
        {
            // The default button is No, so pressing Enter keeps the data; only Yes deletes.
            if (MessageBox.Show(LangTags.ThisActionDeletesDataOlder30Months, LangTags.DeleteOldData, MessageBoxButtons.YesNo,
                MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                // The info box gets OK or FAIL from the result of clearSavedData.
                infoWindowAdd(LangTags.DeleteOldData + ": " + (FileUtils.clearSavedData() ? AppContext.STRING_OK : AppContext.STRING_FAIL));
            }
        }

        public void updateMy(StateHolderMy info)
        {
            // The info box is replaced, not appended. For example, message "Export", current 3 and
            // total 10 show as "Export: 3/10".
            infoWindowSet(info.Message + ": " + info.CurrentCount + "/" + info.TotalCount);
        }

        public void setFinalReport(StateHolderMy info)
        {
            // LastExportReport is set on the calling thread before the appended text, which is
            // queued for the UI thread. displayCurrent also runs on the calling thread.
            AppContext.InstanceAC.LastExportReport = info.Report;
            infoWindowAdd(info.Report);
            ControllContext.InstanceCC.displayCurrent();
        }
    }
}
