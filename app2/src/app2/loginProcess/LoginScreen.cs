#region UsingDirectives
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using System.ComponentModel;

using app2.contextContr;
using app2.dataManipulation;
using storageUtils;
using storageUtils.Properties;
#endregion

namespace app2.loginProcess
{
    /// <summary>
    /// basic idea of this screen:
    /// - initialize screen
    /// - user enters name and password and enters 'Login'
    /// - if login passes check of properties of measure list -
    /// then add screen that operates with measure list
    /// </summary>
    public class LoginScreen : Form
    {

        private System.ComponentModel.IContainer components;

        //pozn. program zalozeny na windows.forms, po overeni
        //ze pracuje na compactFramework je nutne to zmenit
        //na trochu modifikovane controls

        //mainMenu1 se priradi k jiz zakladnimu win.forms
        //okenku - z teto razy bude loginovani jen "fish-ove",
        //takze text bude fixni a tlacitko bude control 'Button'
        //s doubleclick()-handlerem

        private MainMenu mainMenu1; //jen pro win.forms w okem

        private TextBox loginTB;
        private TextBox passwordTB;

        private Label loginLB;
        private Label passwordLB;

        private Label signLB;

        private Button loginBT;
        private Label infoLB;

        #region Ponky

        private System.Windows.Forms.MainMenu mainMenu2;
        private System.Windows.Forms.MenuItem administrationMI;
        private System.Windows.Forms.MenuItem closeMI;
        private System.Windows.Forms.MenuItem changeFile;
        private System.Windows.Forms.OpenFileDialog openMlD;

        private System.Windows.Forms.OpenFileDialog openFileDialog;
        #endregion

        private string loginName;
        private string password;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support
        /// </summary>
        private void InitializeComponent()
        {
            mainMenu1 = new MainMenu();
            loginTB = new TextBox();
            passwordTB = new TextBox();
            loginLB = new Label();
            passwordLB = new Label();
            signLB = new Label();
            loginBT = new Button();
            infoLB = new Label();

            #region Ponky

            // 
            // mainMenu2
            //
            this.mainMenu2 = new System.Windows.Forms.MainMenu();
            this.administrationMI = new System.Windows.Forms.MenuItem();
            this.closeMI = new System.Windows.Forms.MenuItem();
            this.changeFile = new System.Windows.Forms.MenuItem();
            #endregion
            this.SuspendLayout();

            // 
            // loginTB
            // 
            this.loginTB.Location = new System.Drawing.Point(3, 96);
            this.loginTB.Name = "loginTB";
            this.loginTB.Size = new System.Drawing.Size(229, 23);
            this.loginTB.TabIndex = 0;
            this.loginTB.Enabled = false;
            // 
            // passwordTB
            // 
            this.passwordTB.Location = new System.Drawing.Point(3, 155);
            this.passwordTB.Name = "passwordTB";
            this.passwordTB.Size = new System.Drawing.Size(229, 23);
            this.passwordTB.TabIndex = 1;
            this.passwordTB.PasswordChar = '*'; //set password field to '***'
            this.passwordTB.KeyPress += new KeyPressEventHandler(passwordTB_KeyPress);
            passwordTB.GotFocus += new EventHandler(passwordTB_GotFocus);
            // 
            // loginLB
            //
            this.loginLB.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(255)), ((System.Byte)(255)));
            this.loginLB.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.loginLB.Location = new System.Drawing.Point(3, 70);
            this.loginLB.Name = "loginLB";
            this.loginLB.Size = new System.Drawing.Size(161, 23);
            this.loginLB.Text = LangTags.InputFile;
            // 
            // passwordLB
            //
            this.passwordLB.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(255)), ((System.Byte)(255)));
            this.passwordLB.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.passwordLB.Location = new System.Drawing.Point(3, 129);
            this.passwordLB.Name = "passwordLB";
            this.passwordLB.Size = new System.Drawing.Size(161, 23);
            this.passwordLB.Text = LangTags.Password;
            // 
            // signLB
            //
            this.signLB.BackColor = System.Drawing.Color.White;
            this.signLB.Font = new System.Drawing.Font("Tahoma", 17F, System.Drawing.FontStyle.Regular);
            this.signLB.Location = new System.Drawing.Point(3, 0);
            this.signLB.Name = "signLB";
            this.signLB.Size = new System.Drawing.Size(229, 31);
            this.signLB.Text = LangTags.ApplicationLogin;
            // 
            // loginBT
            // 
            this.loginBT.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)255), ((System.Byte)(128)));
            this.loginBT.Font = new System.Drawing.Font("Tahoma", 17F, System.Drawing.FontStyle.Regular);
            this.loginBT.Location = new System.Drawing.Point(3, 184);
            this.loginBT.Name = "loginBT";
            this.loginBT.Size = new System.Drawing.Size(229, 44);
            this.loginBT.TabIndex = 6;
            this.loginBT.Text = LangTags.Login;
            this.loginBT.Click += new EventHandler(loginBT_Click);
            // 
            // infoLB
            // 
            this.infoLB.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.infoLB.ForeColor = System.Drawing.Color.Red;
            this.infoLB.Location = new System.Drawing.Point(3, 31);
            this.infoLB.Name = "infoLB";
            this.infoLB.Size = new System.Drawing.Size(229, 34);

            #region Ponky
            //
            // administrationMI
            // 
            this.administrationMI.MenuItems.Add(this.closeMI);
            this.administrationMI.MenuItems.Add(this.changeFile);
            this.administrationMI.Text = LangTags.Administration;
            // 
            // closeMI
            // 
            this.closeMI.Text = LangTags.Close;
            this.closeMI.Click += new System.EventHandler(this.closeMI_Click);
            // 
            // changeFile
            // 
            this.changeFile.Text = LangTags.NewFile;
            this.changeFile.Click += new System.EventHandler(this.changeFileMI_Click);
            //
            // mainMenu2
            //
            this.mainMenu2.MenuItems.Add(this.administrationMI);
            #endregion
            
            // 
            // LoginScreen
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(255)), ((System.Byte)(255)));
            this.ClientSize = new System.Drawing.Size(240, 260);
            this.Controls.Add(this.infoLB);
            this.Controls.Add(this.loginBT);
            this.Controls.Add(this.signLB);
            this.Controls.Add(this.passwordLB);
            this.Controls.Add(this.loginLB);
            this.Controls.Add(this.passwordTB);
            this.Controls.Add(this.loginTB);
            this.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.Menu = mainMenu2;
            this.Name = "LoginScreen";
            this.Text = "Login screen";
            this.Load += new System.EventHandler(this.LoginScreen_Load);

            #region Ponky
            selectFile();
            #endregion
            this.ResumeLayout(true);
        }

        #region Ponky
        /// <summary>
        /// Otevreni dialogu pro vyber souboru s merenim v-> otevreni ho 
        /// otevre openFileDialog, ktery nastavi this.openMlD
        /// </summary>
       private void showFileDialog()
        {
            String a = "empty";

            openMlD = new OpenFileDialog();
            DialogResult f = openMlD.ShowDialog();
            if (f == DialogResult.OK)
            {
                a = openMlD.FileName;
            }
            else
            {
                Application.Exit();
            }
            FileInfo newfile = new FileInfo(a);
            
            ControllContext.InstanceCC.MeasureListFI = newfile;
            
            loginTB.Text = newfile.Name;
            loginTB.Text = f.ToString();

        }

        protected override void OnLoad(EventArgs ea)
        {
            if (System.Windows.Forms.MessageBox.Show(LangTags.DoesRealAndPresentedDatumCorrespondQ
                + "\r\n" + DateTime.Now.ToString() + "\r\n" +
                LangTags.IfNotSetCorrectTimeBeforeRunningApp,
                LangTags.TimeCheck,
                MessageBoxButtons.YesNo, //first value returned
                MessageBoxIcon.Question,
                MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                InitializeComponent();
                base.OnLoad(ea);
            }
            else
            {
                Close();
                Application.Exit();
            }
        }

        /// <summary>
        /// Paints the background image
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnPaint2(object sender, PaintEventArgs e) //changed default implementation..
        {
            Rectangle temp;

            temp = e.ClipRectangle;

            Control.ControlCollection controls = Controls;
            for (int i = 0; i < controls.Count; i++)
            {
                controls[i].SendToBack();
            }
            IntPtr dc = Handle;
            Graphics g = e.Graphics;
            
            g.FillRectangle(brush, temp);
        }

        private Brush brush = new SolidBrush(Color.Black);
        private Bitmap bmp = new Bitmap(500, 500);
        #endregion

        /// <summary>
        /// create login window for application
        /// </summary>
        public LoginScreen()
        {
        }


        private static readonly string TEST_FILE_PATH = @"E:\odecty\a_test_nullFlatFloor_v4b_wEmail.xml.bin";
        private static readonly string TEST_LOGIN_USERNAME = @"a_test_nullFlatFloor_v4b_wEmail.xml.bin";

        /// <summary>
        /// debug thing to do some quick 'hacks'
        /// helps to debug application faster, because you
        /// dont need to specify many things
        /// </summary>
        private void runTest()
        {
            ControllContext.InstanceCC.MeasureListFI = new FileInfo(TEST_FILE_PATH);
            InitializeComponent();
            loginPerform(TEST_LOGIN_USERNAME, "ssss");
        }


        #region GUI controls
        /// <summary>
        /// button with predefined name
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void loginBT_Click(Object sender, EventArgs e)
        {
            loginPerform();
        }

        /// <summary>
        /// when user enters password on keyboard
        /// and press enter, run login process
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="e"></param>
        private void passwordTB_KeyPress(Object obj, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == 13) loginPerform();
        }

        /// <summary>
        /// when user enters something -> clear info - text on screen
        /// </summary>
        /// <param name="b_source"></param>
        /// <param name="p_event"></param>
        private void passwordTB_GotFocus(object b_source, System.EventArgs p_event)
        {
            infoLB.Text = "";//odmazani textu z tohoto labelu
        }

        /// <summary>
        /// reads file name and password from the screen
        /// and runs the login process
        /// </summary>
        private void loginPerform()
        {
            String ml, p;

            if(string.IsNullOrEmpty(ml = loginTB.Text) ||
                (string.IsNullOrEmpty(p = passwordTB.Text) && passwordTB.Enabled)
                ) {
                this.infoLB.Text = LangTags.UsernameAndPasswordHasToBeSet;
                return;
            }
            else
            {
                loginPerform(ml, p);
            }
        }

        /// <summary>
        /// Separating computing layer for console-testing purposes
        /// </summary>
        /// <param name="loginStr"></param>
        /// <param name="passwordStr"></param>
        public void loginPerform(String loginStr, String passwordStr)
        {
            System.Xml.XmlDocument mlDoc = null;

            if ((mlDoc = loginPass(loginStr, passwordStr)) != null)
            {
                //credentials validated continuing to application
                //try to launch application
                Hide();
                ControllContext.InstanceCC
                    .launchMainPanel(mlDoc);
            }
            else
            {
                //username or password in measure list file was wrong -
                //application is not initialized .. writing info to user
                infoLB.Text = AppContext.BAD_PASSWD_OR_FILE;
            }
        }
        

        /// <summary>
        /// Stores login name (without '_ML' suffix and extension)
        /// and password, then validates the selected measure list file
        /// </summary>
        private System.Xml.XmlDocument loginPass(String loginTmp, String passTmp)
        {
            loginName = loginTmp;
            if (loginName.EndsWith("_ML") || loginName.EndsWith("_ml") || loginName.EndsWith("_Ml"))
            {
                if (loginName.Length > 3)
                {
                    loginName = loginName.Substring(0, loginName.Length - 3);
                }
            }
            password = passTmp;

            //[cut extension to login...]            
            int lengthPoint = 0;
            if ((lengthPoint = loginName.IndexOf('.')) > 0)
            {
                loginName = loginName.Substring(0, lengthPoint);
            }
            else
            {
                //probably no extension
            }
            AppContext.InstanceAC.LOGIN_USERNAME = loginName;
            AppContext.InstanceAC.LOGIN_PASSWORD = password;
            
            String encLogin = Convert.ToBase64String(
                    CryptoUtils.getSHA1Hash(loginTmp)
            );

            String encPasswd = Convert.ToBase64String(
                    CryptoUtils.getSHA1Hash(passTmp)
            );

            try
            {
                //load for real...
                return FileUtils.validateUser(ControllContext.InstanceCC.MeasureListFI);
            }
            catch (Exception )
            {
                //bad file or bad password / username
                return null;
            }
        }

        #endregion

        private void LoginScreen_Load(object sender, EventArgs e)
        {

        }

        #region

        /// <summary>
        /// using default directory, properties & OpenFileDialog with filter causes some mess --
        /// managed and unmanaged libs can't call each other and either properties or OpenFileDialog
        /// are not working
        /// </summary>
        private void selectFile()
        {
            String a = "empty";

            openMlD = new OpenFileDialog();

            openMlD.InitialDirectory =
                ControllContext.InstanceCC.Properties.getProperty("default_ml_dir");

            if (String.IsNullOrEmpty(openMlD.InitialDirectory))
            {
                openMlD.InitialDirectory = FileUtilsContext.CurrentDataFolder;
            }
            if (String.IsNullOrEmpty(openMlD.InitialDirectory))
            {
                openMlD.InitialDirectory = FileUtilsContext.CurrentDataFolder;
            }

            DialogResult f = openMlD.ShowDialog();

            if (f == DialogResult.OK)
            {
                a = openMlD.FileName;
                FileInfo newfile = new FileInfo(a);

                ControllContext.InstanceCC.MeasureListFI = newfile;

                ControllContext.InstanceCC.Properties.setProperty(
                    "default_ml_dir", newfile.Directory.FullName);

                loginTB.Text = newfile.Name;

                if (newfile.Extension.ToUpper().Equals(".XML"))
                {
                    passwordTB.Enabled = false;
                    AppContext.InstanceAC.EncryptionOffByInputFile = true;
                }
                else
                {
                    passwordTB.Enabled = true;
                    AppContext.InstanceAC.EncryptionOffByInputFile = false;
                }
            }
            else if (loginTB.Text.Length == 0)
            {
                // Cancelled with no file chosen yet; a file chosen before stays.
                Application.Exit();
            }
        }

        /// <summary>
        /// sets a fixed measure list file,
        /// used only for debug
        /// </summary>
        private void selectFile_debugTest()
        {
            String a = "empty";
            a = @"E:\Documents and Settings\ja\Dokumenty\Redas\measureApp\data\ml\vipa3.bin";

            a = @"M:\work\REDAS\program\temp\pokus3.bin";

            a = @"M:\work\REDAS\program\temp\vallatecXml\orez.bin";

            a = @"M:\work\REDAS\program\temp\vallatecXml\many.bin";

            a = @"M:\work\REDAS\program\temp\sisa.bin";

            a = @"M:\odecty\Nachod.bin";

            a = @"M:\odecty\Náchod_ddd.bin";

            FileInfo newfile = new FileInfo(a);

            ControllContext.InstanceCC.MeasureListFI = newfile;

            ControllContext.InstanceCC.Properties.setProperty(
                "default_ml_dir", newfile.Directory.FullName);

            loginTB.Text = newfile.Name;
        }

        private void changeFileMI_Click(object sender, EventArgs e)
        {
            selectFile();
        }

        private void closeMI_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        #endregion
    }
}
