using elvelia.CControl;
namespace elvelia.SetupForm
{
	partial class HostInfo
	{
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		private System.Windows.Forms.Label lblIP;
		private System.Windows.Forms.Label lblType;
		private System.Windows.Forms.ComboBox hosttypesel;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label lblNetPort;
		private System.Windows.Forms.TextBox usernameedit;
		private System.Windows.Forms.Label lblUser;
		private System.Windows.Forms.TextBox passwordedit;
		private System.Windows.Forms.Label lblPass;
		private System.Windows.Forms.TextBox hostnameedit;
		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.Button optcancel;
		private System.Windows.Forms.Button optsubmit;
		private System.Windows.Forms.TextBox hostidedit;
		private System.Windows.Forms.Label lblID;
		private System.Windows.Forms.TextBox directoryedit;
		private System.Windows.Forms.Label lblDir;
		private System.ComponentModel.IContainer components = null;
		private ccNumTxt ip0edit;
		private ccNumTxt ip1edit;
		private ccNumTxt ip2edit;
		private ccNumTxt ip3edit;
		private ccNumTxt mtxtPort;
	}
}
