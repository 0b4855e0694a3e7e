/*
 * Shows a small progress dialog while a background thread finds devices on the local IPv4 networks
 * by UDP broadcast. The constructor starts DoSearch on a worker thread, which runs SearchHost and
 * reports progress by posting WM_USER + 1 to the form's handle. WndProc applies those values to
 * the two bars and closes the form once the adapter value reaches 100. Each accepted reply updates
 * or creates a "host" element under xmlHosts and adds an entry to listhost. Closing takes two
 * steps: the first close request sets bCancel, and a later one aborts the thread. FormClosed then
 * turns the flags into a DialogResult.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Xml;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading;
using elvelia;
using elvelia.FunctionClass;

namespace elvelia.Transform
{
	public class HostSearch : Form
	{
		private DataCenter dataMain;
		/// <summary>
		/// Parent of the "host" elements matched or created by the search; when null, only listhost
		/// is filled.
		/// </summary>
		public XmlElement xmlHosts;
		private Thread thread;
		/// <summary>
		/// bClose is set when a progress message carries an adapter value of 100 or more, bCancel
		/// by the first close request, and bFinished holds SearchHost's result; both the worker and
		/// UI threads read these.
		/// </summary>
		private bool bClose;
		private bool bCancel;
		private bool bFinished;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ProgressBar adapterProgress;
		private System.Windows.Forms.ProgressBar ipProgress;
		private System.Windows.Forms.PictureBox picWati;
		private System.Windows.Forms.Button optcancel;

		/// <summary>
		/// Window handle captured on the UI thread so the worker can post messages without touching
		/// the form itself.
		/// </summary>
		private IntPtr ihand = IntPtr.Zero;
		private IntPtr _iMsgHwd = IntPtr.Zero;

		/// <summary>
		/// One entry per accepted reply, holding the 12-character id, the category and the sender's
		/// IP, in that order.
		/// </summary>
		public List<List<string>> listhost = new List<List<string>>();

		[System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode)]
		protected override void WndProc(ref Message m)
		{
			int value;
			int num;
			switch (m.Msg)
			{
				// WParam is the per-adapter address progress and LParam the adapter progress; a
				// negative value leaves that bar unchanged, and an LParam of 100 or more (DoSearch
				// sends 1000) is clamped to 100 and closes the form.
				case SysApi.WM_USER + 1:
					value = (int)m.WParam;
					num = (int)m.LParam;
					if (value >= 100)
					{
						value = 100;
					}
					if (num >= 100)
					{
						num = 100;
						bClose = true;
					}
					if (value >= 0)
					{
						ipProgress.Value = value;
					}
					if (num >= 0)
					{
						adapterProgress.Value = num;
					}
					if (bClose)
					{
						Close();
					}
					break;
			}
			base.WndProc(ref m);
		}

		private bool SearchHost()
		{
			NetworkInterface[] networkInterfaces = NetworkInterface.GetAllNetworkInterfaces();
			if (networkInterfaces == null || networkInterfaces.Length < 1)
			{
				return false;
			}

			// Binds to port 7 on all interfaces with ReuseAddress, so replies to the broadcasts
			// below arrive on this socket.
			IPEndPoint iPEndPoint = new IPEndPoint(IPAddress.Any, 7);
			Socket socket = new Socket(iPEndPoint.AddressFamily, SocketType.Dgram, ProtocolType.Udp);
			try
			{
				socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
				socket.Bind(iPEndPoint);
			}
			catch (Exception msg)
			{
				socket.Close(100);

				// On bind failure the error text is copied to unmanaged memory, and its pointer is
				// posted with message 1327 to the form's own handle and kept in _iMsgHwd.
				this._iMsgHwd = Marshal.StringToHGlobalAnsi("error: " + msg.Message);
				SysApi.PostMessage(this.ihand, 1327, 0, _iMsgHwd);
				return false;
			}
			socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, true);
			// Each ReceiveFrom waits at most 1500 ms; a timeout throws, the receive loop turns it
			// into num5 = -1 and stops listening for that probe.
			socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, 1500);

			// Collects the local adapters' MAC strings so replies from this machine can be
			// dropped; null addresses are skipped, which leaves trailing nulls in the array.
			string[] array = new string[networkInterfaces.Length];
			int num = 0;
			foreach (NetworkInterface networkInterface in networkInterfaces)
			{
				PhysicalAddress physicalAddress = networkInterface.GetPhysicalAddress();
				if (physicalAddress != null)
				{
					array[num++] = physicalAddress.ToString();
				}
			}

			bool ret = true;

			byte[] array2 = new byte[4]
			{
				Convert.ToByte('D'),
				Convert.ToByte('B'),
				Convert.ToByte('S'),
				Convert.ToByte('S')
			};
			num = 0;
			foreach (NetworkInterface networkInterface2 in networkInterfaces)
			{
				// Adapter progress is posted before the adapter is processed, so with 4 adapters
				// the bar shows 0, 25, 50 and 75.
				SysApi.PostMessage(ihand, SysApi.WM_USER + 1, 0, num++ * 100 / networkInterfaces.Length);

				if (bCancel)
				{
					ret = false;
					socket.Close();
					break;
				}

				if (networkInterface2.Supports(NetworkInterfaceComponent.IPv4))
				{
					IPInterfaceProperties iPProperties = networkInterface2.GetIPProperties();
					if (iPProperties == null)
					{
						continue;
					}
					int num2;
					for (num2 = 0; num2 < iPProperties.UnicastAddresses.Count; num2++)
					{
						SysApi.PostMessage(ihand, SysApi.WM_USER + 1, num2 * 100 / iPProperties.UnicastAddresses.Count, -1);

						if (bCancel)
						{
							ret = false;
							socket.Close();
							break;
						}

						if (iPProperties.UnicastAddresses[num2].Address != null && iPProperties.UnicastAddresses[num2].IPv4Mask != null)
						{
							byte[] addressBytes = iPProperties.UnicastAddresses[num2].Address.GetAddressBytes();
							if (addressBytes.Length == 4)
							{
								byte[] addressBytes2 = iPProperties.UnicastAddresses[num2].IPv4Mask.GetAddressBytes();
								if (addressBytes2.Length == 4)
								{
									addressBytes[0] = (byte)(addressBytes[0] | ~addressBytes2[0]);
									addressBytes[1] = (byte)(addressBytes[1] | ~addressBytes2[1]);
									addressBytes[2] = (byte)(addressBytes[2] | ~addressBytes2[2]);
									addressBytes[3] = (byte)(addressBytes[3] | ~addressBytes2[3]);
									int port;
									// Sends the four-byte probe to ports 7 and 9 in turn.
									for (port = 7; port < 10 && !bCancel; port += 2)
									{
										IPAddress address = new IPAddress(addressBytes);
										IPEndPoint endPoint = new IPEndPoint(address, port);
										if (socket.SendTo(array2, endPoint) >= array2.Length)
										{
											// Reads up to 255 replies per probe. Replies from
											// non-IP endpoints, replies of 16 bytes or less and
											// replies without "ID:" are skipped.
											for (int num4 = 255; num4 > 0; num4--)
											{
												if (bCancel)
												{
													ret = false;
													socket.Close();
													break;
												}

												IPEndPoint iPEndPoint2 = new IPEndPoint(IPAddress.Any, 0);
												EndPoint ep = iPEndPoint2;
												byte[] data = new byte[128];
												int num5;
												try
												{
													num5 = socket.ReceiveFrom(data, ref ep);
													if (ep.GetType() != typeof(IPEndPoint))
													{
														continue;
													}
													iPEndPoint2 = (IPEndPoint)ep;
												}
												catch
												{
													num5 = -1;
												}
												if (num5 < 1)
												{
													break;
												}
												if (num5 <= 16)
												{
													continue;
												}
												int num6;
												// The reply text ends at the first zero byte or at
												// the end of the 128-byte buffer.
												for (num6 = 0; num6 < data.Length && data[num6] != 0; num6++)
												{
												}

												string text = new System.Text.UTF8Encoding().GetString(data, 0, num6);
												num6 = text.IndexOf("ID:");
												if (num6 < 0)
												{
													continue;
												}

												//过滤控制器
												if (!string.IsNullOrEmpty(text))
												{
													int index = text.IndexOf("-", num6);
													if (index >= num6)
													{
														string str = text.Substring(num6, index - num6);
														if (str.Contains("PCWIN")) continue;
													}
												}

												// Expects "ID:<category>-<4-char model><12-char id>"
												// ending at a space, NUL or the end of the text, so
												// the part from '-' to that end must be 17
												// characters. For "ID:ABC-M123001122334455
												// PORT:5000" this gives category "ABC", model
												// "M123", id "001122334455" and port "5000".
												num6 += 3;
												int num7 = text.IndexOf('-', num6);
												if (num7 > num6)
												{
													int num8 = text.IndexOf(' ', num7 + 1);
													if (num8 < 0)
													{
														num8 = text.IndexOf('\0', num7 + 1);
													}
													if (num8 < 0)
													{
														num8 = text.Length;
													}
													if (num8 > num7 && num8 - num7 == 17)
													{
														string text2 = text.Substring(num7 + 5, 12);
														// A reply whose id equals a local MAC
														// (case-insensitive) sets num5 to 0 and is ignored;
														// the scan stops at the first null entry or one
														// shorter than 12 characters.
														foreach (string value in array)
														{
															if (value == null || value.Length < 12)
															{
																break;
															}
															if (string.Compare(value, text2, true) == 0)
															{
																num5 = 0;
																break;
															}
														}
														if (num5 != 0)
														{
															string address2 = iPEndPoint2.Address.ToString();
															XmlElement xmlElement = null;
															if (xmlHosts != null)
															{
																// An element whose id has 12 characters and is not
																// all zeros is matched by id only; any other element
																// is matched by its ip attribute.
																foreach (XmlElement xmlElement2 in xmlHosts.ChildNodes)
																{
																	string attribute = xmlElement2.GetAttribute("id");
																	if (attribute != null && attribute != "000000000000" && attribute.Length == 12)
																	{
																		if (!attribute.Equals(text2))
																		{
																			continue;
																		}
																		xmlElement = xmlElement2;
																		break;
																	}
																	if (address2.Equals(xmlElement2.GetAttribute("ip")))
																	{
																		xmlElement = xmlElement2;
																		break;
																	}
																}
															}
															if (xmlElement == null && xmlHosts != null)
															{
																xmlElement = xmlHosts.OwnerDocument.CreateElement("host");
																xmlHosts.AppendChild(xmlElement);
															}

															List<string> mylist = new List<string>();
															mylist.Add(text2);
															if (xmlElement != null)
															{
																xmlElement.SetAttribute("id", text2);
																xmlElement.SetAttribute("category", text.Substring(num6, num7 - num6));
																xmlElement.SetAttribute("model", text.Substring(num7 + 1, 4));
																xmlElement.SetAttribute("ip", address2);
																// version keeps the whole reply text, and online is
																// set to "1" for every host that answered.
																xmlElement.SetAttribute("version", text);
																xmlElement.SetAttribute("online", "1");
															}
															mylist.Add(text.Substring(num6, num7 - num6));
															mylist.Add(address2);
															listhost.Add(mylist);

															num6 = text.IndexOf("PORT:");
															if (num6 >= 0)
															{
																num6 += 5;
																num7 = text.IndexOf(' ', num6);
																if (num7 <= 0)
																{
																	num7 = text.IndexOf('\0', num6);
																}
																if (num7 < 0)
																{
																	num7 = text.Length;
																}
																if (num7 > num6 && xmlElement != null)
																{
																	xmlElement.SetAttribute("port", text.Substring(num6, num7 - num6));
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
					// Fills the address bar once an IPv4 adapter has been handled.
					SysApi.PostMessage(ihand, SysApi.WM_USER + 1, 100, -1);
				}
			}
			socket.Close();
			return ret;
		}

		public void DoSearch()
		{
			// The final post with LParam 1000 closes the form whether the search succeeded, failed
			// or was cancelled.
			bFinished = SearchHost();
			SysApi.PostMessage(ihand, SysApi.WM_USER + 1, 100, 1000);
		}

		public HostSearch(DataCenter data, XmlElement xmlhosts)
		{
			dataMain = data;
			xmlHosts = xmlhosts;
			InitializeComponent();
			Text = DataCenter.GetValueByKey("searching", 3);
			optcancel.Text = DataCenter.GetValueByKey("cancel", 3);
			
			// Reading Handle before Start forces the window handle to exist, so the worker's first
			// PostMessage has a valid target.
			thread = new Thread(new ThreadStart(DoSearch));
			ihand = Handle;
			thread.Start();
		}

		private void winHostSearch_FormClosing(object sender, FormClosingEventArgs e)
		{
			// While the worker runs, closing is refused. The first request, such as the Cancel
			// button, sets bCancel so the loops stop at their next check. A request that arrives
			// after bCancel or bClose is set aborts the thread, waits up to 30 ms and posts the
			// close message again.
			if (thread != null && thread.ThreadState == ThreadState.Running)
			{
				e.Cancel = true;
				if (bCancel || bClose)
				{
					thread.Abort();
					thread.Join(30);
					SysApi.PostMessage(ihand, SysApi.WM_USER + 1, 100, 1000);
				}
				else
				{
					bCancel = true;
					SysApi.PostMessage(ihand, SysApi.WM_USER + 1, 100, 1000);
				}
			}
		}

		private void winHostSearch_FormClosed(object sender, FormClosedEventArgs e)
		{
			// bFinished is checked first, so a search that returned true reports OK even if cancel
			// was requested after its last check; a failed search without a cancel reports Abort.
			if (bFinished)
			{
				DialogResult = DialogResult.OK;
			}
			else if (bCancel)
			{
				DialogResult = DialogResult.Cancel;
			}
			else
			{
				DialogResult = DialogResult.Abort;
			}
		}


		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.components != null)
				{
					this.components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// ipProgress, the per-address bar, sits above adapterProgress. The Cancel button's
		/// DialogResult starts a close, which goes through the FormClosing handshake.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HostSearch));
			this.adapterProgress = new System.Windows.Forms.ProgressBar();
			this.ipProgress = new System.Windows.Forms.ProgressBar();
			this.picWati = new System.Windows.Forms.PictureBox();
			this.optcancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.picWati)).BeginInit();
			this.SuspendLayout();
			// 
			// adapterProgress
			// 
			this.adapterProgress.Location = new System.Drawing.Point(6, 35);
			this.adapterProgress.Name = "adapterProgress";
			this.adapterProgress.Size = new System.Drawing.Size(358, 22);
			this.adapterProgress.TabIndex = 3;
			// 
			// ipProgress
			// 
			this.ipProgress.Location = new System.Drawing.Point(6, 7);
			this.ipProgress.Name = "ipProgress";
			this.ipProgress.Size = new System.Drawing.Size(358, 22);
			this.ipProgress.TabIndex = 2;
			// 
			// picWati
			// 
			this.picWati.Location = new System.Drawing.Point(6, 61);
			this.picWati.Name = "picWati";
			this.picWati.Size = new System.Drawing.Size(30, 30);
			this.picWati.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.picWati.TabIndex = 14;
			this.picWati.TabStop = false;
			// 
			// optcancel
			// 
			this.optcancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.optcancel.Location = new System.Drawing.Point(289, 63);
			this.optcancel.Name = "optcancel";
			this.optcancel.Size = new System.Drawing.Size(75, 25);
			this.optcancel.TabIndex = 1;
			this.optcancel.Text = "取消";
			this.optcancel.UseVisualStyleBackColor = true;
			// 
			// HostSearch
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(213)))), ((int)(((byte)(235)))));
			this.ClientSize = new System.Drawing.Size(372, 93);
			this.Controls.Add(this.picWati);
			this.Controls.Add(this.optcancel);
			this.Controls.Add(this.adapterProgress);
			this.Controls.Add(this.ipProgress);
			this.Font = new System.Drawing.Font("Tahoma", 9F);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "HostSearch";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.winHostSearch_FormClosed);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.winHostSearch_FormClosing);
			((System.ComponentModel.ISupportInitialize)(this.picWati)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
