using System.ComponentModel;

namespace updateConfigFile {
	public partial class UpdateConfigFile {
		private System.ComponentModel.IContainer components = null;

		private void InitializeComponent() {
			components = new System.ComponentModel.Container();
		}

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
