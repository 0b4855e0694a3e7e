/*
 * A design-surface control that the user drags and resizes with the mouse, and whose right-click
 * menu adds content to an XML window description. MouseMove picks a Win32 hit-test code from the
 * pointer's position near the edges. MouseDown hands that code to Windows so it runs its own move
 * or size loop, then reports any change through userEvent. Menu items either raise byte codes
 * through the same event or build content through DataCenter, XmlOperate and DataCenter.uiTree.
 * RefreshFace fills the localized captions, and menu_Opening reads the current window's
 * "_designer" attribute to decide which create items to show.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using elvelia.FunctionClass;
using elvelia.PopForm;

namespace elvelia.UIForm
{
	/// <summary>
	/// The class does not move or resize content itself. It reports each user action as a byte code
	/// through userEvent, and the subscriber applies it.
	/// </summary>
	public class ucDesign : UserControl
	{
		/// <summary>
		/// The handler gets a single action code. In this class 1 means moved, 2 resized, 4 start,
		/// 5 remove, 6 to 17 the location and size menu items in menu order, and 18 copy.
		/// </summary>
		public delegate void UserEvent(byte bmode);

		/// <summary>
		/// Hit-test code chosen by the last button-free MouseMove, or 0 when none is pending.
		/// MouseDown uses it and then clears it.
		/// </summary>
		private int iMsgID;

		private UserEvent userEventHandler;

		/// <summary>
		/// Window-type captions filled by RefreshFace and shown as the create submenu title by
		/// menu_Opening. They stay null until RefreshFace runs.
		/// </summary>
		private string sComplexWin;

		private string sFileWin;

		private string sTextWin;

		private string sRtfWin;

		private string sTableWin;

		private string sWebWin;

		/// <summary>
		/// Set by SetRect from the "_frame" attribute ("1" means true) and cleared when no window
		/// element is given.
		/// </summary>
		private bool bFrame = true;

		private IContainer components;

		private ContextMenuStrip menu;

		private ToolStripMenuItem tsmiStart;

		private ToolStripSeparator tss1;

		private ToolStripMenuItem tsmiLocation;

		private ToolStripMenuItem tsmiSize;

		private ToolStripSeparator tss2;

		private ToolStripMenuItem tsmiRemove;

		private ToolStripMenuItem tsmiMid;

		private ToolStripMenuItem tsmiLeft;

		private ToolStripMenuItem tsmiUp;

		private ToolStripMenuItem tsmiRight;

		private ToolStripMenuItem tsmiDown;

		private ToolStripSeparator tss3;

		private ToolStripMenuItem tsmiHoriz;

		private ToolStripMenuItem tsmiVerti;

		private ToolStripMenuItem tsmiFull;

		private ToolStripMenuItem tsmiHoriFull;

		private ToolStripMenuItem tsmiHoriFull2;

		private ToolStripSeparator tss4;

		private ToolStripMenuItem tsmiVeriFull;

		private ToolStripMenuItem tsmiVeriFull2;

		private ToolStripMenuItem tsmiMatter;

		private ToolStripMenuItem tsmiFiles;

		private ToolStripMenuItem tsmiRtf;

		private ToolStripMenuItem tsmiTable;

		private ToolStripMenuItem tsmiWeb;

		private ToolStripSeparator tss5;

		private ToolStripMenuItem tsmiStatic;

		private ToolStripMenuItem tsmiSubtitle;

		private ToolStripMenuItem tsmiSensor;

		private ToolStripMenuItem tsmiTimer;

		private ToolStripMenuItem tsmiClock;

		private ToolStripMenuItem tsmiDclock;

		private ToolStripMenuItem tsmiWeather;

		private ToolStripMenuItem tsmiAvcap;

		private OpenFileDialog ofg;

		private ToolStripSeparator tss6;

		private ToolStripMenuItem tsmiCopy;

		public event UserEvent userEvent
		{
			add
			{
				userEventHandler = (UserEvent)Delegate.Combine(userEventHandler, value);
			}
			remove
			{
				userEventHandler = (UserEvent)Delegate.Remove(userEventHandler, value);
			}
		}

		[System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode)]
		protected override void WndProc(ref Message m)
		{
			// The base handler runs first, so default processing of every message happens before
			// the context menu is shown.
			base.WndProc(ref m);
			switch (m.Msg)
			{
			// 516 is the Win32 right-button-down message. The menu opens at the cursor converted
			// to client coordinates.
			case 516:
				menu.Show(this, PointToClient(MousePosition));
				break;
			case 3:
				break;
			case 4:
				break;
			case 5:
				break;
			case 513:
				break;
			case 514:
				break;
			case 515:
				break;
			case 517:
				break;
			}
		}

		public ucDesign()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Each key is looked up with the same second argument, 3. Besides setting the menu
		/// captions, this also caches the six window-type captions that menu_Opening later uses.
		/// </summary>
		public void RefreshFace()
		{
			tsmiStart.Text = DataCenter.GetValueByKey("playxmml", 3);
			tsmiRemove.Text = DataCenter.GetValueByKey("remove", 3);
			sComplexWin = DataCenter.GetValueByKey("complex", 3);
			sFileWin = DataCenter.GetValueByKey("files", 3);
			sTextWin = DataCenter.GetValueByKey("single", 3);
			sRtfWin = DataCenter.GetValueByKey("rtext", 3);
			sTableWin = DataCenter.GetValueByKey("table", 3);
			sWebWin = DataCenter.GetValueByKey("web", 3);
			tsmiFiles.Text = DataCenter.GetValueByKey("addfile", 3);
			tsmiSubtitle.Text = DataCenter.GetValueByKey("subtitle", 3);
			tsmiStatic.Text = DataCenter.GetValueByKey("static", 3);
			tsmiRtf.Text = DataCenter.GetValueByKey("newrtf", 3);
			tsmiSensor.Text = DataCenter.GetValueByKey("sensor", 3);
			tsmiTimer.Text = DataCenter.GetValueByKey("timer", 3);
			tsmiClock.Text = DataCenter.GetValueByKey("clock", 3);
			tsmiDclock.Text = DataCenter.GetValueByKey("dclock", 3);
			tsmiAvcap.Text = DataCenter.GetValueByKey("avcap", 3);
			tsmiTable.Text = DataCenter.GetValueByKey("newtable", 3);
			tsmiWeather.Text = DataCenter.GetValueByKey("weather", 3);
			tsmiWeb.Text = DataCenter.GetValueByKey("newweb", 3);
			tsmiLocation.Text = DataCenter.GetValueByKey("location", 3);
			tsmiMid.Text = DataCenter.GetValueByKey("spacemid", 3);
			tsmiLeft.Text = DataCenter.GetValueByKey("snaptoleft", 3);
			tsmiUp.Text = DataCenter.GetValueByKey("snaptotop", 3);
			tsmiRight.Text = DataCenter.GetValueByKey("snaptoright", 3);
			tsmiDown.Text = DataCenter.GetValueByKey("snaptobottom", 3);
			tsmiHoriz.Text = DataCenter.GetValueByKey("horiarrgi", 3);
			tsmiVerti.Text = DataCenter.GetValueByKey("veriarrgi", 3);
			tsmiSize.Text = DataCenter.GetValueByKey("size", 3);
			tsmiFull.Text = DataCenter.GetValueByKey("fullscreen", 3);
			tsmiHoriFull.Text = DataCenter.GetValueByKey("horifull", 3);
			tsmiHoriFull2.Text = DataCenter.GetValueByKey("horifullmid", 3);
			tsmiVeriFull.Text = DataCenter.GetValueByKey("verifull", 3);
			tsmiVeriFull2.Text = DataCenter.GetValueByKey("verifullmid", 3);
			tsmiCopy.Text = DataCenter.GetValueByKey("copy", 3);
		}

		private void ucDesign_MouseDown(object sender, MouseEventArgs e)
		{
			// Runs for every mouse button, before the left-button check.
			DataCenter.SetLedProgram(Parent);
			if (e.Button != MouseButtons.Left)
			{
				return;
			}
			if (iMsgID > 0)
			{
				int left = base.Left;
				int top = base.Top;
				int width = base.Width;
				int height = base.Height;
				// Capture is released so that Windows' own drag loop can take over the mouse.
				Capture = false;
				// 161 is the Win32 non-client left-button-down message, sent with the stored
				// hit-test code. SendMessage returns only after the drag ends, so the bounds
				// captured just before can be compared with the new ones.
				SysApi.SendMessage(base.Handle, 161, iMsgID, 0);
				if (userEventHandler != null)
				{
					// Code 2 (drag by the body) raises 1 only if the position changed. Every edge
					// or corner code raises 2 only if the size changed, so a drag that leaves the
					// size unchanged reports nothing.
					switch (iMsgID)
					{
					case 2:
						if (left != base.Left || top != base.Top)
						{
							userEventHandler(1);
						}
						break;
					default:
						if (width != base.Width || height != base.Height)
						{
							userEventHandler(2);
						}
						break;
					}
				}
				iMsgID = 0;
			}
		}

		private void ucDesign_MouseMove(object sender, MouseEventArgs e)
		{
			// Runs only while no button is held, so the code does not change in the middle of a
			// drag.
			if (MouseButtons == MouseButtons.None)
			{
				// Each edge zone is 5 pixels wide, and corners win over edges. For example, with a
				// width of 222, a pointer at (220, 80) misses the left and top tests and passes X
				// > 217. Since Y is not above Height - 5, it gets SizeWE and code 11.
				if (e.X < 5)
				{
					if (e.Y < 5)
					{
						base.Cursor = Cursors.SizeNWSE;
						iMsgID = 13;
					}
					else if (e.Y > base.Height - 5)
					{
						base.Cursor = Cursors.SizeNESW;
						iMsgID = 16;
					}
					else
					{
						base.Cursor = Cursors.SizeWE;
						iMsgID = 10;
					}
				}
				else if (e.Y < 5)
				{
					if (e.X > base.Width - 5)
					{
						base.Cursor = Cursors.SizeNESW;
						iMsgID = 14;
					}
					else
					{
						base.Cursor = Cursors.SizeNS;
						iMsgID = 12;
					}
				}
				else if (e.X > base.Width - 5)
				{
					if (e.Y > base.Height - 5)
					{
						base.Cursor = Cursors.SizeNWSE;
						iMsgID = 17;
					}
					else
					{
						base.Cursor = Cursors.SizeWE;
						iMsgID = 11;
					}
				}
				else if ((e.X > 5 && e.X < base.Width - 5) && (e.Y > base.Height - 5))
				{
					base.Cursor = Cursors.SizeNS;
					iMsgID = 15;
				}
				else
				{
					base.Cursor = Cursors.SizeAll;
					iMsgID = 2;
				}
			}
		}

		private void ucDesign_VisibleChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Draws eight 6x6 white squares at the corners and edge midpoints of the client rectangle
		/// grown by 3 on each side. For a 222x160 client, the grown rectangle spans -3 to 225 by -3
		/// to 163, so the right-middle square lands at (218, 77). Because the top and left squares
		/// start at -3, only part of them falls inside the control.
		/// </summary>
		private void ThisPaint()
		{
			using (Graphics graphics = CreateGraphics())
			{
				Rectangle rectangle = base.ClientRectangle;
				rectangle.Inflate(3, 3);
				Rectangle rect = default(Rectangle);
				rect.Width = (rect.Height = 6);
				rect.X = rectangle.Right - 7;
				rect.Y = base.ClientRectangle.Height / 2 - 3;
				graphics.FillRectangle(Brushes.White, rect);
				rect.Y = rectangle.Top;
				graphics.FillRectangle(Brushes.White, rect);
				rect.X = base.ClientRectangle.Width / 2 - 3;
				graphics.FillRectangle(Brushes.White, rect);
				rect.X = rectangle.Left;
				graphics.FillRectangle(Brushes.White, rect);
				rect.Y = base.ClientRectangle.Height / 2 - 3;
				graphics.FillRectangle(Brushes.White, rect);
				rect.Y = rectangle.Bottom - 7;
				graphics.FillRectangle(Brushes.White, rect);
				rect.X = base.ClientRectangle.Width / 2 - 3;
				graphics.FillRectangle(Brushes.White, rect);
				rect.X = rectangle.Right - 7;
				graphics.FillRectangle(Brushes.White, rect);
			}
		}

		public void SetRect(XmlElement xewindow)
		{
			// A null element hides the control and clears bFrame, and leaves the bounds unchanged.
			if (Visible && xewindow == null)
			{
				Visible = false;
			}
			if (xewindow == null)
			{
				bFrame = false;
				return;
			}
			bFrame = xewindow.GetAttribute("_frame") == "1";
			int result = 0;
			int result2 = 0;
			int result3 = 0;
			int result4 = 0;
			// A missing or non-numeric attribute leaves its value at 0. A window element without
			// "width" therefore gives the control zero width.
			int.TryParse(xewindow.GetAttribute("left"), out result);
			int.TryParse(xewindow.GetAttribute("top"), out result2);
			int.TryParse(xewindow.GetAttribute("width"), out result3);
			int.TryParse(xewindow.GetAttribute("height"), out result4);
			Rectangle bounds = new Rectangle(result, result2, result3, result4);
			// Bounds is assigned only when it differs, which avoids a redundant move or resize.
			if (base.Bounds != bounds)
			{
				base.Bounds = bounds;
			}
		}

		private PictureBox _rtfImg;

		private string _imgFile;

		/// <summary>
		/// Mode 1 creates a stretching PictureBox that fills the control and fixes the image path
		/// in the run-temp folder. Mode -1 reloads that file if it exists, and mode 0 removes and
		/// disposes the box. Only mode 1 sets _rtfImg, so mode -1 or 0 needs an earlier mode 1. Any
		/// other value does nothing.
		/// </summary>
		public void ShowRtf(int imode)
		{
			switch (imode)
			{
			case -1:
				if (File.Exists(_imgFile))
				{
					// The image is read through a shared-read stream and copied into a new Bitmap.
					// Image.FromStream needs its stream to stay open, so the copy is what allows
					// the stream and file to be closed when the using blocks end.
					using (FileStream stream = new FileStream(_imgFile, FileMode.Open, FileAccess.Read, FileShare.Read))
					{
						using (Image image = Image.FromStream(stream))
						{
							_rtfImg.Image = new Bitmap(image);
						}
					}
				}
				break;
			case 1:
				_rtfImg = new PictureBox();
				_rtfImg.Dock = DockStyle.Fill;
				Controls.Add(_rtfImg);
				_rtfImg.SizeMode = PictureBoxSizeMode.StretchImage;
				_imgFile = DataCenter.GetRunTemp() + "rtf_bmp.bmp";
				break;
			case 0:
				Controls.Remove(_rtfImg);
				_rtfImg.Dispose();
				break;
			}
		}

		private void menu_Opening(object sender, CancelEventArgs e)
		{
			// With no current window element, the items keep whatever visibility they had last
			// time.
			XmlElement xmlWindow = DataCenter.GetXmlWindow();
			if (xmlWindow != null)
			{
				tsmiFiles.Visible = false;
				tsmiRtf.Visible = false;
				tsmiTable.Visible = false;
				tsmiWeb.Visible = false;
				tss5.Visible = false;
				tsmiStatic.Visible = false;
				tsmiSubtitle.Visible = false;
				tsmiSensor.Visible = false;
				tsmiTimer.Visible = false;
				tsmiClock.Visible = false;
				tsmiDclock.Visible = false;
				tsmiAvcap.Visible = false;
				tsmiWeather.Visible = false;
				switch (xmlWindow.GetAttribute("_designer"))
				{
				case "complex":
					tsmiMatter.Visible = true;
					tsmiMatter.Text = sComplexWin;
					tsmiFiles.Visible = true;
					tsmiRtf.Visible = true;
					tsmiTable.Visible = true;
					tss5.Visible = true;
					tsmiStatic.Visible = true;
					tsmiSubtitle.Visible = true;
					tsmiSensor.Visible = true;
					tsmiTimer.Visible = true;
					tsmiClock.Visible = true;
					tsmiDclock.Visible = true;
					tsmiAvcap.Visible = false;
					tsmiWeb.Visible = false;
					tsmiWeather.Visible = (DataCenter.GetLangID() == 2052);
					break;
				case "files":
					tsmiMatter.Visible = true;
					tsmiMatter.Text = sFileWin;
					tsmiFiles.Visible = true;
					break;
				case "texts":
					tsmiMatter.Visible = true;
					tsmiMatter.Text = sTextWin;
					tsmiFiles.Visible = true;
					break;
				case "rtexts":
					tsmiMatter.Visible = true;
					tsmiMatter.Text = sRtfWin;
					tsmiFiles.Visible = true;
					tsmiRtf.Visible = true;
					break;
				case "tables":
					tsmiMatter.Visible = true;
					tsmiMatter.Text = sTableWin;
					tsmiFiles.Visible = true;
					tsmiTable.Visible = true;
					break;
				case "webs":
					tsmiMatter.Visible = true;
					tsmiMatter.Text = sWebWin;
					tsmiFiles.Visible = true;
					tsmiWeb.Visible = true;
					break;
				default:
					tsmiMatter.Visible = false;
					break;
				}
			}
		}

		/// <summary>
		/// The files item is wired here. It opens a multi-select file dialog filtered for the
		/// current designer type, starting in the remembered matter folder. The folder of the
		/// chosen files is stored for next time, and any tree nodes that XmlOperate.AddMatter
		/// returns are added to the tree.
		/// </summary>
		private void tsmiSelect_Click(object sender, EventArgs e)
		{
			XmlElement xmlWindow = DataCenter.GetXmlWindow();
			if (xmlWindow == null)
			{
				return;
			}
			string attribute = xmlWindow.GetAttribute("_designer");
			ofg.InitialDirectory = DataCenter.m_matterDir;
			ofg.Filter = DataCenter.GetFaceFilter(attribute);
			if (ofg.ShowDialog() != DialogResult.OK)
			{
				return;
			}
			string[] fileNames = ofg.FileNames;
			DataCenter.m_matterDir = Path.GetDirectoryName(ofg.FileName);
			List<TreeNode> list = null;
			list = XmlOperate.AddMatter(xmlWindow, fileNames);
			if (list != null && list.Count >= 1)
			{
				DataCenter.uiTree.AddTn((TreeNode)null, list);
			}
		}

		private void tsmiCreate_Click(object sender, EventArgs e)
		{
			XmlElement xmlWindow = DataCenter.GetXmlWindow();
			if (xmlWindow == null)
			{
				return;
			}
			TreeNode newTn = null;
			XmlElement xmlElement = null;
			// In a complex window, the clicked item's Tag picks the content kind. Other windows
			// always create content named after their own designer.
			if (xmlWindow.GetAttribute("_designer") == "complex")
			{
				ToolStripMenuItem toolStripMenuItem = sender as ToolStripMenuItem;
				if (toolStripMenuItem == null)
				{
					return;
				}
				string facename = toolStripMenuItem.Tag.ToString();
				switch (facename)
				{
				case "files":
					ofg.InitialDirectory = DataCenter.m_matterDir;
					ofg.Filter = DataCenter.GetFaceFilter(facename);
					if (ofg.ShowDialog() != DialogResult.OK)
					{
						return;
					}
					string[] fileNames = ofg.FileNames;
					DataCenter.m_matterDir = Path.GetDirectoryName(ofg.FileName);
					List<TreeNode> list = null;
					list = XmlOperate.AddMatter(xmlWindow, fileNames);
					if (list != null && list.Count >= 1)
					{
						DataCenter.uiTree.AddTn((TreeNode)null, list);
					}
					break;
				case "text":
				case "rtext":
				case "table":
				case "web":
					// The Tag is pluralized to match the designer names, so "rtext" becomes
					// "rtexts" and "table" becomes "tables".
					xmlElement = XmlOperate.NewMatter(xmlWindow, facename + "s", out newTn);
					if (xmlElement == null)
					{
						return;
					}
					DataCenter.uiTree.AddTn((TreeNode)null, new TreeNode[1]
					{
						newTn
					});
					break;
				default:
					// Other tags go to DataCenter.CreateMatter, with the item's localized text
					// passed along. A null result adds nothing to the tree.
					xmlElement = DataCenter.CreateMatter(xmlWindow, facename, out newTn, toolStripMenuItem.Text);
					if (xmlElement == null)
					{
						break;
					}
					DataCenter.uiTree.AddTn((TreeNode)null, new TreeNode[1]
					{
						newTn
					});
					break;
				}
			}
			else
			{
				xmlElement = XmlOperate.NewMatter(xmlWindow, xmlWindow.GetAttribute("_designer"), out newTn);
				if (xmlElement == null)
				{
					return;
				}
				DataCenter.uiTree.AddTn((TreeNode)null, new TreeNode[1]
				{
					newTn
				});
			}
		}

		private void tsmiStart_Click(object sender, EventArgs e)
		{
			if (userEventHandler != null)
			{
				// The start code is raised before the lock check, so subscribers always see it.
				userEventHandler(4);
			}
			// When the software lock is on, this hides the main form and the cursor, opens a
			// password form minimized, and disables DataCenter.uiEditPlay.
			if (DataCenter.Softwarelock)
			{
				adminPasswordIn adminPasswordIn = new adminPasswordIn(false, false);
				DataCenter.uiMain.Hide();
				adminPasswordIn.Show();
				Cursor.Hide();
				adminPasswordIn.WindowState = FormWindowState.Minimized;
				DataCenter.uiEditPlay.Enabled = false;
			}
		}

		private void tsmiRemove_Click(object sender, EventArgs e)
		{
			if (userEventHandler != null)
			{
				userEventHandler(5);
			}
		}

		private void tsmiMid_Click(object sender, EventArgs e)
		{
			if (userEventHandler != null)
			{
				userEventHandler(6);
			}
		}

		private void tsmiLeft_Click(object sender, EventArgs e)
		{
			if (userEventHandler != null)
			{
				userEventHandler(7);
			}
		}

		private void tsmiUp_Click(object sender, EventArgs e)
		{
			if (userEventHandler != null)
			{
				userEventHandler(8);
			}
		}

		private void tsmiRight_Click(object sender, EventArgs e)
		{
			if (userEventHandler != null)
			{
				userEventHandler(9);
			}
		}

		private void tsmiDown_Click(object sender, EventArgs e)
		{
			if (userEventHandler != null)
			{
				userEventHandler(10);
			}
		}

		private void tsmiHoriz_Click(object sender, EventArgs e)
		{
			if (userEventHandler != null)
			{
				userEventHandler(11);
			}
		}

		private void tsmiVerti_Click(object sender, EventArgs e)
		{
			if (userEventHandler != null)
			{
				userEventHandler(12);
			}
		}

		private void tsmiFull_Click(object sender, EventArgs e)
		{
			if (userEventHandler != null)
			{
				userEventHandler(13);
			}
		}

		private void tsmiHoriFull_Click(object sender, EventArgs e)
		{
			if (userEventHandler != null)
			{
				userEventHandler(14);
			}
		}

		private void tsmiHoriFull2_Click(object sender, EventArgs e)
		{
			if (userEventHandler != null)
			{
				userEventHandler(15);
			}
		}

		private void tsmiVeriFull_Click(object sender, EventArgs e)
		{
			if (userEventHandler != null)
			{
				userEventHandler(16);
			}
		}

		private void tsmiVeriFull2_Click(object sender, EventArgs e)
		{
			if (userEventHandler != null)
			{
				userEventHandler(17);
			}
		}

		private void tsmiCopy_Click(object sender, EventArgs e)
		{
			if (userEventHandler != null)
			{
				userEventHandler(18);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the context menu with create, remove, start, location, size and copy entries.
		/// Only the files item goes to tsmiSelect_Click. The other create items go to
		/// tsmiCreate_Click, which reads their Tag. The file dialog allows multiple selection, so
		/// FileNames can hold several paths.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.menu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.tsmiMatter = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiFiles = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiRtf = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiTable = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiWeb = new System.Windows.Forms.ToolStripMenuItem();
			this.tss5 = new System.Windows.Forms.ToolStripSeparator();
			this.tsmiStatic = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiSubtitle = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiSensor = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiTimer = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiClock = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiDclock = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiAvcap = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiWeather = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiRemove = new System.Windows.Forms.ToolStripMenuItem();
			this.tss1 = new System.Windows.Forms.ToolStripSeparator();
			this.tsmiStart = new System.Windows.Forms.ToolStripMenuItem();
			this.tss2 = new System.Windows.Forms.ToolStripSeparator();
			this.tsmiLocation = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiMid = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiLeft = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiUp = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiRight = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiDown = new System.Windows.Forms.ToolStripMenuItem();
			this.tss3 = new System.Windows.Forms.ToolStripSeparator();
			this.tsmiHoriz = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiVerti = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiSize = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiFull = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiHoriFull = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiHoriFull2 = new System.Windows.Forms.ToolStripMenuItem();
			this.tss4 = new System.Windows.Forms.ToolStripSeparator();
			this.tsmiVeriFull = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiVeriFull2 = new System.Windows.Forms.ToolStripMenuItem();
			this.tss6 = new System.Windows.Forms.ToolStripSeparator();
			this.tsmiCopy = new System.Windows.Forms.ToolStripMenuItem();
			this.ofg = new System.Windows.Forms.OpenFileDialog();
			this.menu.SuspendLayout();
			this.SuspendLayout();
			// menu
			this.menu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.tsmiMatter,
			this.tsmiRemove,
			this.tss1,
			this.tsmiStart,
			this.tss2,
			this.tsmiLocation,
			this.tsmiSize,
			this.tss6,
			this.tsmiCopy});
			this.menu.Name = "menu";
			this.menu.ShowImageMargin = false;
			this.menu.ShowItemToolTips = false;
			this.menu.Size = new System.Drawing.Size(130, 154);
			this.menu.Opening += new System.ComponentModel.CancelEventHandler(this.menu_Opening);
			// tsmiMatter
			this.tsmiMatter.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.tsmiFiles,
			this.tsmiRtf,
			this.tsmiTable,
			this.tsmiWeb,
			this.tss5,
			this.tsmiStatic,
			this.tsmiSubtitle,
			this.tsmiSensor,
			this.tsmiTimer,
			this.tsmiClock,
			this.tsmiDclock,
			this.tsmiAvcap,
			this.tsmiWeather});
			this.tsmiMatter.Name = "tsmiMatter";
			this.tsmiMatter.Size = new System.Drawing.Size(129, 22);
			this.tsmiMatter.Text = "create matter";
			// tsmiFiles
			this.tsmiFiles.Name = "tsmiFiles";
			this.tsmiFiles.Size = new System.Drawing.Size(122, 22);
			this.tsmiFiles.Tag = "files";
			this.tsmiFiles.Text = "files";
			this.tsmiFiles.Click += new System.EventHandler(this.tsmiSelect_Click);
			// tsmiRtf
			this.tsmiRtf.Name = "tsmiRtf";
			this.tsmiRtf.Size = new System.Drawing.Size(122, 22);
			this.tsmiRtf.Tag = "rtext";
			this.tsmiRtf.Text = "rtext";
			this.tsmiRtf.Click += new System.EventHandler(this.tsmiCreate_Click);
			// tsmiTable
			this.tsmiTable.Name = "tsmiTable";
			this.tsmiTable.Size = new System.Drawing.Size(122, 22);
			this.tsmiTable.Tag = "table";
			this.tsmiTable.Text = "table";
			this.tsmiTable.Click += new System.EventHandler(this.tsmiCreate_Click);
			// tsmiWeb
			this.tsmiWeb.Name = "tsmiWeb";
			this.tsmiWeb.Size = new System.Drawing.Size(122, 22);
			this.tsmiWeb.Tag = "web";
			this.tsmiWeb.Text = "web";
			this.tsmiWeb.Click += new System.EventHandler(this.tsmiCreate_Click);
			// tss5
			this.tss5.Name = "tss5";
			this.tss5.Size = new System.Drawing.Size(119, 6);
			// tsmiStatic
			this.tsmiStatic.Name = "tsmiStatic";
			this.tsmiStatic.Size = new System.Drawing.Size(122, 22);
			this.tsmiStatic.Tag = "static";
			this.tsmiStatic.Text = "static";
			this.tsmiStatic.Click += new System.EventHandler(this.tsmiCreate_Click);
			// tsmiSubtitle
			this.tsmiSubtitle.Name = "tsmiSubtitle";
			this.tsmiSubtitle.Size = new System.Drawing.Size(122, 22);
			this.tsmiSubtitle.Tag = "subtitle";
			this.tsmiSubtitle.Text = "subtitle";
			this.tsmiSubtitle.Click += new System.EventHandler(this.tsmiCreate_Click);
			// tsmiSensor
			this.tsmiSensor.Name = "tsmiSensor";
			this.tsmiSensor.Size = new System.Drawing.Size(122, 22);
			this.tsmiSensor.Tag = "sensor";
			this.tsmiSensor.Text = "sensor";
			this.tsmiSensor.Click += new System.EventHandler(this.tsmiCreate_Click);
			// tsmiTimer
			this.tsmiTimer.Name = "tsmiTimer";
			this.tsmiTimer.Size = new System.Drawing.Size(122, 22);
			this.tsmiTimer.Tag = "timer";
			this.tsmiTimer.Text = "timer";
			this.tsmiTimer.Click += new System.EventHandler(this.tsmiCreate_Click);
			// tsmiClock
			this.tsmiClock.Name = "tsmiClock";
			this.tsmiClock.Size = new System.Drawing.Size(122, 22);
			this.tsmiClock.Tag = "clock";
			this.tsmiClock.Text = "clock";
			this.tsmiClock.Click += new System.EventHandler(this.tsmiCreate_Click);
			// tsmiDclock
			this.tsmiDclock.Name = "tsmiDclock";
			this.tsmiDclock.Size = new System.Drawing.Size(122, 22);
			this.tsmiDclock.Tag = "dclock";
			this.tsmiDclock.Text = "dclock";
			this.tsmiDclock.Click += new System.EventHandler(this.tsmiCreate_Click);
			// tsmiAvcap
			this.tsmiAvcap.Name = "tsmiAvcap";
			this.tsmiAvcap.Size = new System.Drawing.Size(122, 22);
			this.tsmiAvcap.Tag = "avcap";
			this.tsmiAvcap.Text = "avcap";
			this.tsmiAvcap.Click += new System.EventHandler(this.tsmiCreate_Click);
			// tsmiWeather
			this.tsmiWeather.Name = "tsmiWeather";
			this.tsmiWeather.Size = new System.Drawing.Size(122, 22);
			this.tsmiWeather.Tag = "weather";
			this.tsmiWeather.Text = "weather";
			this.tsmiWeather.Click += new System.EventHandler(this.tsmiCreate_Click);
			// tsmiRemove
			this.tsmiRemove.Name = "tsmiRemove";
			this.tsmiRemove.Size = new System.Drawing.Size(129, 22);
			this.tsmiRemove.Text = "remove";
			this.tsmiRemove.Click += new System.EventHandler(this.tsmiRemove_Click);
			// tss1
			this.tss1.Name = "tss1";
			this.tss1.Size = new System.Drawing.Size(126, 6);
			// tsmiStart
			this.tsmiStart.Name = "tsmiStart";
			this.tsmiStart.Size = new System.Drawing.Size(129, 22);
			this.tsmiStart.Text = "start";
			this.tsmiStart.Click += new System.EventHandler(this.tsmiStart_Click);
			// tss2
			this.tss2.Name = "tss2";
			this.tss2.Size = new System.Drawing.Size(126, 6);
			// tsmiLocation
			this.tsmiLocation.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.tsmiMid,
			this.tsmiLeft,
			this.tsmiUp,
			this.tsmiRight,
			this.tsmiDown,
			this.tss3,
			this.tsmiHoriz,
			this.tsmiVerti});
			this.tsmiLocation.Name = "tsmiLocation";
			this.tsmiLocation.Size = new System.Drawing.Size(129, 22);
			this.tsmiLocation.Text = "location";
			// tsmiMid
			this.tsmiMid.Name = "tsmiMid";
			this.tsmiMid.Size = new System.Drawing.Size(151, 22);
			this.tsmiMid.Text = "mid";
			this.tsmiMid.Click += new System.EventHandler(this.tsmiMid_Click);
			// tsmiLeft
			this.tsmiLeft.Name = "tsmiLeft";
			this.tsmiLeft.Size = new System.Drawing.Size(151, 22);
			this.tsmiLeft.Text = "left";
			this.tsmiLeft.Click += new System.EventHandler(this.tsmiLeft_Click);
			// tsmiUp
			this.tsmiUp.Name = "tsmiUp";
			this.tsmiUp.Size = new System.Drawing.Size(151, 22);
			this.tsmiUp.Text = "up";
			this.tsmiUp.Click += new System.EventHandler(this.tsmiUp_Click);
			// tsmiRight
			this.tsmiRight.Name = "tsmiRight";
			this.tsmiRight.Size = new System.Drawing.Size(151, 22);
			this.tsmiRight.Text = "right";
			this.tsmiRight.Click += new System.EventHandler(this.tsmiRight_Click);
			// tsmiDown
			this.tsmiDown.Name = "tsmiDown";
			this.tsmiDown.Size = new System.Drawing.Size(151, 22);
			this.tsmiDown.Text = "down";
			this.tsmiDown.Click += new System.EventHandler(this.tsmiDown_Click);
			// tss3
			this.tss3.Name = "tss3";
			this.tss3.Size = new System.Drawing.Size(148, 6);
			// tsmiHoriz
			this.tsmiHoriz.Name = "tsmiHoriz";
			this.tsmiHoriz.Size = new System.Drawing.Size(151, 22);
			this.tsmiHoriz.Text = "all horizontal";
			this.tsmiHoriz.Click += new System.EventHandler(this.tsmiHoriz_Click);
			// tsmiVerti
			this.tsmiVerti.Name = "tsmiVerti";
			this.tsmiVerti.Size = new System.Drawing.Size(151, 22);
			this.tsmiVerti.Text = "all vertical";
			this.tsmiVerti.TextDirection = System.Windows.Forms.ToolStripTextDirection.Horizontal;
			this.tsmiVerti.Click += new System.EventHandler(this.tsmiVerti_Click);
			// tsmiSize
			this.tsmiSize.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.tsmiFull,
			this.tsmiHoriFull,
			this.tsmiHoriFull2,
			this.tss4,
			this.tsmiVeriFull,
			this.tsmiVeriFull2});
			this.tsmiSize.Name = "tsmiSize";
			this.tsmiSize.Size = new System.Drawing.Size(129, 22);
			this.tsmiSize.Text = "size";
			// tsmiFull
			this.tsmiFull.Name = "tsmiFull";
			this.tsmiFull.Size = new System.Drawing.Size(149, 22);
			this.tsmiFull.Text = "full";
			this.tsmiFull.Click += new System.EventHandler(this.tsmiFull_Click);
			// tsmiHoriFull
			this.tsmiHoriFull.Name = "tsmiHoriFull";
			this.tsmiHoriFull.Size = new System.Drawing.Size(149, 22);
			this.tsmiHoriFull.Text = "horiz full";
			this.tsmiHoriFull.Click += new System.EventHandler(this.tsmiHoriFull_Click);
			// tsmiHoriFull2
			this.tsmiHoriFull2.Name = "tsmiHoriFull2";
			this.tsmiHoriFull2.Size = new System.Drawing.Size(149, 22);
			this.tsmiHoriFull2.Text = "1/2 horiz full";
			this.tsmiHoriFull2.Click += new System.EventHandler(this.tsmiHoriFull2_Click);
			// tss4
			this.tss4.Name = "tss4";
			this.tss4.Size = new System.Drawing.Size(146, 6);
			// tsmiVeriFull
			this.tsmiVeriFull.Name = "tsmiVeriFull";
			this.tsmiVeriFull.Size = new System.Drawing.Size(149, 22);
			this.tsmiVeriFull.Text = "vertical full";
			this.tsmiVeriFull.TextDirection = System.Windows.Forms.ToolStripTextDirection.Horizontal;
			this.tsmiVeriFull.Click += new System.EventHandler(this.tsmiVeriFull_Click);
			// tsmiVeriFull2
			this.tsmiVeriFull2.Name = "tsmiVeriFull2";
			this.tsmiVeriFull2.Size = new System.Drawing.Size(149, 22);
			this.tsmiVeriFull2.Text = "1/2 veri full";
			this.tsmiVeriFull2.Click += new System.EventHandler(this.tsmiVeriFull2_Click);
			// tss6
			this.tss6.Name = "tss6";
			this.tss6.Size = new System.Drawing.Size(126, 6);
			// tsmiCopy
			this.tsmiCopy.Name = "tsmiCopy";
			this.tsmiCopy.Size = new System.Drawing.Size(129, 22);
			this.tsmiCopy.Text = "copy";
			this.tsmiCopy.Click += new System.EventHandler(this.tsmiCopy_Click);
			// ofg
			this.ofg.Multiselect = true;
			// ucDesign
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.Black;
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.Font = new System.Drawing.Font("Tahoma", 9F);
			this.Margin = new System.Windows.Forms.Padding(0);
			this.Name = "ucDesign";
			this.Size = new System.Drawing.Size(222, 160);
			this.VisibleChanged += new System.EventHandler(this.ucDesign_VisibleChanged);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ucDesign_MouseMove);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ucDesign_MouseDown);
			this.menu.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
