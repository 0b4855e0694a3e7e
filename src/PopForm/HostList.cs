/*
 * Shows the terminals held as child elements of a host XML element in a checkable list, one row
 * per element, with the element kept in the row's Tag. From the list the user can send the current
 * file to checked rows, or add, edit, configure, remove or re-search hosts. Each of these opens
 * its own dialog for the row's element and then writes the outcome back into that row's columns.
 * Row sub-items follow a fixed order: index, ip, name, send state, update time, category and id.
 * When an output path is given and more than one LED index exists, the LED label and its bare
 * number follow at positions 7 and 8. Two flags gate the event handlers: bLoad is true only while
 * the constructor runs, and blload stops the select-all box and the per-row check events from
 * re-triggering each other while either changes check marks.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using elvelia.FunctionClass;
using elvelia.FunctionClass.ListViewClass;
using elvelia.SetupForm;
using elvelia.Transform;
using elvelia.UiForm;

namespace elvelia.PopForm
{
    /// <summary>
    /// 终端清单
    /// </summary>
    public partial class HostList : Form
    {
        /// <summary>
        /// Passed to the HostInfo dialogs and used for the host search; not read otherwise in this
        /// form.
        /// </summary>
        private DataCenter dataMain = null;						//资料核心
        /// <summary>
        /// Parent element whose child elements become the list rows; it is also handed to HostInfo
        /// when adding a host and when editing an FTPS entry.
        /// </summary>
        private XmlElement xeHosts = null;						//硬件清单
        /// <summary>
        /// Local path handed to the send dialogs. When null, the form runs without sending: the
        /// send button is hidden, the bottom buttons shift left by 50 and rows get no LED cells.
        /// </summary>
        private string sDirPare = null;						//本地相对路径
        /// <summary>
        /// Send type passed to HostSend, and mapped to an FTP mode name in btnSend_Click.
        /// </summary>
        private int iType = 0;                              //发送网络文件类型
        /// <summary>
        /// Set true once any row's send dialog returns OK, and readable by the owner after the form
        /// closes.
        /// </summary>
        public bool blSendState = false;						//是否成功发送
        /// <summary>
        /// Localized label that prefixes the LED number in column 7, giving text such as the label
        /// followed by ":LED 2".
        /// </summary>
        private string sxmml = "";
        /// <summary>
        /// LED output indexes. With more than one, each row gets an LED cell that is edited through
        /// cboLeds and starts at the first index.
        /// </summary>
        private List<int> lstLeds = null;						//XMML中的多led输出
        /// <summary>
        /// True only during construction; the selection, check, send-same and LED-change handlers
        /// return at once while it is set.
        /// </summary>
        private bool bLoad = true;
        /// <summary>
        /// Dropdown laid over a row's LED cell. It is created only when lstLeds has more than one
        /// entry, so the handlers test it for null.
        /// </summary>
        private UiForm.ucLeds cboLeds = null;
        /// <summary>
        /// Reentrancy guard, set while code changes check marks so that hostlist_ItemChecked and
        /// chebAll_CheckedChanged ignore the events that change raises.
        /// </summary>
        private bool blload = false;							//载入数据
        /// <summary>
        /// Row whose LED cell the dropdown is currently editing; null when the last click was not
        /// on an LED cell.
        /// </summary>
        private ListViewItem lviDownGet = null;					//当前下载表格数据

        /// <summary>
        /// 终端清单
        /// </summary>
        public HostList(DataCenter data, XmlElement xeLst, int tType, string spare, List<int> sledindexs)
        {
            this.InitializeComponent();
            bLoad = true;
            dataMain = data;
            xeHosts = xeLst;
            iType = tType;
            sDirPare = spare;
            lstLeds = sledindexs;
            // The dropdown is built only for several outputs. With one or none, RefreshHostList
            // drops the LED column instead when a path is given.
            if (lstLeds != null && lstLeds.Count > 1)
            {
                cboLeds = new ucLeds();
                cboLeds.Width = 60;
                // The dropdown reports a change through this delegate rather than through an
                // event.
                cboLeds.selectChanged = this.cbo_SelectedIndexChanged;
                cboLeds.Visible = false;
                Controls.Add(cboLeds);//注意是Controls.Add
                cboLeds.BringToFront();//显示在最前端，否则会被ListView盖住，看不到，但点上去没反映
                foreach (int tli in lstLeds)
                {
                    cboLeds.AddItem(tli);
                }
            }
            // Both controls start hidden in the designer and are shown here for every instance.
            btnHostTime.Visible = true;
            chbSendSame.Visible = true;

            Text = DataCenter.GetValueByKey("terminallist",3);
            chbSendSame.Text = DataCenter.GetValueByKey("usesavedcfg",3);
            // Starts from the shared DataCenter.bSendSame. bLoad is still true, so
            // chbSendSame_CheckedChanged does not write the value back.
            chbSendSame.Checked = DataCenter.bSendSame;
            // Without a path the send button is hidden, so the remaining bottom buttons move 50
            // pixels left to close up the gap it leaves.
            if (sDirPare == null)
            {
                btnHostTime.Left -= 50;
                btnCancel.Left -= 50;
                btnFtpSet.Left -= 50;
                btnHostSet.Left -= 50;
                btnRemove.Left -= 50;
                btnInsert.Left -= 50;
                btnSearch.Left -= 50;
            }

            // Clicking a column header sorts the rows through the shared column sorter and helper.
            lstHost.ListViewItemSorter = new ListViewColumnSorter();
            lstHost.ColumnClick += new ColumnClickEventHandler(ListViewHelper.ListView_ColumnClick);

            btnSend.Visible = sDirPare != null;
            // Every caption comes from DataCenter.GetValueByKey with the same second argument, 3.
            btnSearch.Text = DataCenter.GetValueByKey("search",3);
            btnInsert.Text = DataCenter.GetValueByKey("add",3);
            chPath.Text = DataCenter.GetValueByKey("filepath",3);
            btnRemove.Text = DataCenter.GetValueByKey("remove",3);
            btnHostSet.Text = DataCenter.GetValueByKey("config",3);
            chIP.Text = DataCenter.GetValueByKey("ipaddress",3);
            chName.Text = DataCenter.GetValueByKey("name",3);
            chUpdateDt.Text = DataCenter.GetValueByKey("updatetime",3);
            cCcategory.Text = DataCenter.GetValueByKey("category",3);
            chID.Text = DataCenter.GetValueByKey("code",3);
            chState.Text = DataCenter.GetValueByKey("sendstate",3);
            btnSend.Text = DataCenter.GetValueByKey("send",3);
            btnCancel.Text = DataCenter.GetValueByKey("exit",3);
            // Not shown as a caption; it is kept to prefix each row's LED cell text.
            sxmml = DataCenter.GetValueByKey("currentfilexmml",3);
            btnFtpSet.Text = DataCenter.GetValueByKey("modify",3);
            chLed.Text = DataCenter.GetValueByKey("createxmmlbyedit",3);
            btnHostTime.Text = DataCenter.GetValueByKey("checkxmmltime",3);
            // Rows are built while bLoad is still true, so the check and selection handlers stay
            // silent; clearing the flag afterwards arms them.
            RefreshHostList();
            bLoad = false;
        }

        #region 对主列表选项操作---4个 chebAll_CheckedChanged  hostlist_SelectedIndexChanged  hostlist_ItemChecked  hostlist_KeyDown
        /// <summary>
        /// 全选与取消全选
        /// </summary>
        private void chebAll_CheckedChanged(object sender, EventArgs e)
        {
            // Returns when the change came from hostlist_ItemChecked or RemoveCurrent syncing the
            // box rather than from the user.
            if (blload) return;
            // With no rows there is nothing to toggle, and the buttons keep their current state.
            if (lstHost.Items.Count < 1) return;
            // Set before touching rows so that each row's ItemChecked event returns early instead
            // of recomputing the box row by row.
            blload = true;
            if (chebAll.Checked)
            {
                foreach (ListViewItem lwi in lstHost.Items)
                {
                    if (!lwi.Checked)
                    {
                        lwi.Checked = true;
                    }
                }

                // With every row checked, sending and removing become possible; unchecking all
                // rows disables both again.
                btnSend.Enabled = btnRemove.Enabled = true;
            }
            else
            {
                foreach (ListViewItem lwi in lstHost.Items)
                {
                    if (lwi.Checked)
                    {
                        lwi.Checked = false;
                    }
                }
                btnSend.Enabled = btnRemove.Enabled = false;
            }

            blload = false;
        }
        /// <summary>
        /// 单击某项
        /// </summary>
        private void hostlist_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (bLoad) return;
            // The button is first enabled only when there is a selection; the category switch
            // below then refines both buttons.
            btnHostSet.Enabled = lstHost.SelectedItems != null && lstHost.SelectedItems.Count > 0;

            if (lstHost.SelectedItems != null && lstHost.SelectedItems.Count > 0)
            {
                ListViewItem lstItem = lstHost.SelectedItems[0];
                XmlElement xeCurrent = (XmlElement)lstItem.Tag;
                // Device categories and PCWIN enable both host setup and editing, and FTPS allows
                // editing only. Any other category leaves the edit button as it was.
                switch (xeCurrent.GetAttribute("category"))
                {
                    case "ARM9":
                    case "ARMA8":
                    case "ATOM":
                    case "SILVER":
                        {
                            btnHostSet.Enabled = true;
                            btnFtpSet.Enabled = true;
                            break;
                        }
                    case "PCWIN":
                        {
                            btnHostSet.Enabled = true;
                            btnFtpSet.Enabled = true;
                            break;
                        }
                    case "FTPS":
                        {
                            btnHostSet.Enabled = false;
                            btnFtpSet.Enabled = true;
                            break;
                        }
                }
            }
        }
        /// <summary>
        /// 主项选中
        /// </summary>
        private void hostlist_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if (bLoad) return;
            if (lstHost.Items.Count <= 0) return;
            // Ignores events raised while chebAll_CheckedChanged, RemoveCurrent or a list rebuild
            // is changing check marks.
            if (blload) return;
            blload = true;
            // Setup, send and remove are enabled whenever at least one row is checked.
            btnHostSet.Enabled = btnSend.Enabled = btnRemove.Enabled = lstHost.CheckedItems != null && lstHost.CheckedItems.Count > 0;

            if (lstHost.CheckedItems == null)//若所有项被取消
            {
                chebAll.Checked = false;
                blload = false;
                return;
            }

            // Keeps the select-all box in step, ticked only when every row is checked. blload is
            // still set, so changing the box does not re-enter chebAll_CheckedChanged's loop.
            if (lstHost.CheckedItems.Count == lstHost.Items.Count)
            {
                chebAll.Checked = true;
            }
            else if (lstHost.CheckedItems.Count < lstHost.Items.Count)
            {
                chebAll.Checked = false;
            }
            // The category-specific button state is applied only when the list holds exactly one
            // row. The result is the same whether that row was just checked or unchecked.
            if (lstHost.Items.Count == 1)
            {
                if (e.Item.Tag == null)
                {
                    blload = false;
                    return;
                }
                #region ----只选了一项-----
                XmlElement xeCurrent = (XmlElement)e.Item.Tag;
                switch (xeCurrent.GetAttribute("category"))
                {
                    case "ARM9":
                    case "ARMA8":
                    case "ATOM":
                    case "SILVER":
                        {
                            if (e.Item.Checked)
                            {
                                btnHostSet.Enabled = true;
                                btnFtpSet.Enabled = false;
                            }
                            else
                            {
                                btnHostSet.Enabled = true;
                                btnFtpSet.Enabled = false;
                            }
                            break;
                        }
                    case "FTPS":
                        {
                            if (e.Item.Checked)
                            {
                                btnHostSet.Enabled = false;
                                btnFtpSet.Enabled = true;
                            }
                            else
                            {
                                btnHostSet.Enabled = false;
                                btnFtpSet.Enabled = true;
                            }
                            break;
                        }
                }
                #endregion
            }
            // Selecting the toggled row makes it the target of the setup, edit and host time
            // buttons, which act on the selection rather than on check marks.
            e.Item.Selected = true;
            blload = false;
        }
        private void hostlist_KeyDown(object sender, KeyEventArgs e)
        {
            // Delete removes the checked rows, not the selected one, after the same confirmation
            // as the remove button.
            if (e.KeyCode == Keys.Delete)
            {
                RemoveCurrent(true);
            }
        }
        #endregion

        #region 对底部btn的操作 5个  btnSend_Click  hostresearch_Click  hostinsert_Click  hostremove_Click  hostHostSet_Click
        /// <summary>
        /// 发送控制
        /// </summary>
        private void btnSend_Click(object sender, EventArgs e)
        {
            #region ---处理数据---
            // Checked rows are copied first because each successful send unchecks its row, which
            // would change CheckedItems during the loop.
            List<ListViewItem> lstCurs = new List<ListViewItem>();
            if (lstHost.CheckedItems != null && lstHost.CheckedItems.Count > 0)
            {
                foreach (ListViewItem lviItem in lstHost.CheckedItems)
                {
                    lstCurs.Add(lviItem);
                }
            }
            if (lstCurs.Count <= 0) return;
            #endregion

            #region ---对清单选中的项目发送---
            uint iError = 0;
            string sMessage = null;
            blSendState = false;
            bool pbsame = false;
            // Each row gets its own modal dialog in turn, so the loop waits for one send to finish
            // before starting the next.
            foreach (ListViewItem lwi in lstCurs)
            {
                if (DataCenter.sSendSame != null && DataCenter.sSendSame.Length > 0 && pbsame) break;
                // Rows without a host element are skipped and keep their state text.
                if (lwi.Tag == null) continue;
                XmlElement xeCurrent = (XmlElement)lwi.Tag;
                // LED index sent to the device: the hidden ninth sub-item when the row has one,
                // otherwise 0.
                string strLeds = "0";
                if (lwi.SubItems.Count >= 9 && lwi.SubItems[8] != null)
                {
                    strLeds = lwi.SubItems[8].Text;
                }

                switch (xeCurrent.GetAttribute("category"))//发送XMML至终端
                {
                    case "PCWIN":
                    case "ARM9":
                    case "ARMA8":
                    case "ATOM":
                    case "SILVER":
                        {
                            HostSend hts = new HostSend(xeCurrent, iType, strLeds, sDirPare);
                            if (hts.ShowDialog(this) == DialogResult.OK)
                            {
                                blSendState = true;
                                hts.Close();
                                lwi.Checked = false;
                                lwi.Selected = false;
                                sMessage = lwi.ToolTipText = lwi.SubItems[3].Text = DataCenter.GetValueByKey("sendcompleted",3);
                                string slast = xeCurrent.GetAttribute("_update");
                                if (slast != null && slast.Length > 0)
                                {
                                    // _update holds up to six space-separated integers, read in
                                    // order as year, month, day, hour, minute and second; a token
                                    // that fails to parse becomes 0.
                                    int[] iDt = new int[6] { 0, 0, 0, 0, 0, 0 };
                                    int iRe = iDt[0] = iDt[1] = iDt[2] = iDt[3] = iDt[4] = iDt[5] = 0;
                                    foreach (string strtm in slast.Split(' '))
                                    {
                                        int.TryParse(strtm,out iDt[iRe++]);
                                    }
                                    DateTime dtChange = new DateTime(iDt[0], iDt[1], iDt[2], iDt[3], iDt[4], iDt[5]);
                                    lwi.SubItems[4].Text = dtChange.ToString();
                                }
                                else
                                {
                                    lwi.SubItems[4].Text = "";
                                }
                                continue;
                            }
                            else
                            {
                                // Failure codes 1 to 14 each map to their own localized text, and
                                // any other code shows the generic send failure. The text goes
                                // into the state column and tooltip, and the row stays checked
                                // until FalseChecked runs below.
                                switch (hts.iError)
                                {
                                    case 1: sMessage = DataCenter.GetValueByKey("linkfail",3); break;
                                    case 2: sMessage = DataCenter.GetValueByKey("checkspace",3); break;
                                    case 3: sMessage = DataCenter.GetValueByKey("terilnoxmml",3); break;
                                    case 4: sMessage = DataCenter.GetValueByKey("terilnoTime",3); break;
                                    case 5: sMessage = DataCenter.GetValueByKey("cancelselectstore",3); break;
                                    case 6: sMessage = DataCenter.GetValueByKey("sendfilenoexist",3); break;
                                    case 7: sMessage = DataCenter.GetValueByKey("sendfilefail",3); break;
                                    case 8: sMessage = DataCenter.GetValueByKey("cancelsend",3); break;
                                    case 9: sMessage = DataCenter.GetValueByKey("xmllistnoexist",3); break;
                                    case 10: sMessage = DataCenter.GetValueByKey("openxmllistfail",3); break;
                                    case 11: sMessage = DataCenter.GetValueByKey("nomatterfile",3); break;
                                    case 12: sMessage = DataCenter.GetValueByKey("xmmlfilenoexist",3); break;
                                    case 13: sMessage = DataCenter.GetValueByKey("xmmlfileempty",3); break;
                                    case 14: sMessage = DataCenter.GetValueByKey("spaceselectfail",3); break;
                                    default: sMessage = DataCenter.GetValueByKey("sendfailed",3); break;
                                }
                                lwi.ToolTipText = lwi.SubItems[3].Text = sMessage;
                                iError++;
                                continue;
                            }
                        }
                    case "FTPS"://发起FTP发送
                        {
                            // FTP sends turn the send type into a mode name: 0 gives dynamic, 4
                            // gives atonce and every other value gives media.
                            string sSendType = "media";
                            switch (iType)
                            {
                                case 0: sSendType = "dynamic"; break;
                                case 4: sSendType = "atonce"; break;
                            }

                            FtpSend fts = new FtpSend(xeCurrent, sDirPare, sSendType);
                            // The FTP dialog reports only OK or not, so a failure always shows the
                            // generic send failure text.
                            if (fts.ShowDialog() != DialogResult.OK)
                            {
                                lwi.SubItems[3].Text = lwi.ToolTipText = sMessage = DataCenter.GetValueByKey("sendfailed",3);
                                iError++;
                                continue;
                            }
                            else
                            {
                                blSendState = true;
                                lwi.Checked = false;
                                lwi.Selected = false;
                                sMessage = lwi.ToolTipText = lwi.SubItems[3].Text = DataCenter.GetValueByKey("sendcompleted",3);
                                string slast = xeCurrent.GetAttribute("_update");
                                if (slast != null && slast.Length > 0)
                                {
                                    int[] iDt = new int[6] { 0, 0, 0, 0, 0, 0 };
                                    int iRe = iDt[0] = iDt[1] = iDt[2] = iDt[3] = iDt[4] = iDt[5] = 0;
                                    foreach (string strtm in slast.Split(' '))
                                    {
                                        int.TryParse(strtm,out iDt[iRe++]);
                                    }
                                    DateTime dtChange = new DateTime(iDt[0], iDt[1], iDt[2], iDt[3], iDt[4], iDt[5]);
                                    lwi.SubItems[4].Text = dtChange.ToString();
                                }
                                else
                                {
                                    lwi.SubItems[4].Text = "";
                                }
                                continue;
                            }
                        }
                    // Rows with an unknown category are counted as failures without opening any
                    // dialog.
                    default:
                        {
                            sMessage = lwi.ToolTipText = lwi.SubItems[3].Text = DataCenter.GetValueByKey("sendfailed",3);
                            iError++;
                            continue;
                        }
                }
            }
            #endregion
            #region ---清空已选择项目---
            lstCurs.Clear();
            // Once the whole batch is done, every row is unchecked, including the rows that
            // failed.
            FalseChecked();//统一取消选中
            #endregion
        }
        private void hostresearch_Click(object sender, EventArgs e)
        {
            // Drops every non-FTPS row from the view only, without confirmation and without
            // touching the host data. It then runs the search and rebuilds all rows from xeHosts.
            RemoveCurrent(false);
            dataMain.SearchAsynHost(false, true, false);
            RefreshHostList();
        }
        private void hostinsert_Click(object sender, EventArgs e)
        {
            try
            {
                XmlElement xeAdd = null;
                string sItem;
                // A null third argument opens HostInfo with no existing host element; the new
                // element is read back from xmlHost.
                HostInfo frmHostSetup = new HostInfo(dataMain, xeHosts, null);
                // Each dialog is disposed when it closes: under Mono a dialog left to the finalizer
                // detaches from its (by then disposed) owner on the finalizer thread and fails.
                DialogResult dr = frmHostSetup.ShowDialog();
                frmHostSetup.Dispose();
                // Cancelling, or pressing OK without a resulting element, adds nothing.
                if (dr != DialogResult.OK || frmHostSetup.xmlHost == null) return;
                // blload is saved and set so that adding and selecting the row raises no check
                // handling. The earlier value is restored afterwards rather than forced to false.
                bool blTemp = blload;
                blload = true;
                // The index text is the row count plus one, matching the 1-based numbering used by
                // RefreshHostList.
                ListViewItem lwiItem = lstHost.Items.Add((lstHost.Items.Count + 1).ToString());

                xeAdd = frmHostSetup.xmlHost;
                lwiItem.Tag = (object)xeAdd;
                sItem = xeAdd.GetAttribute("ip");
                lwiItem.SubItems.Add(sItem);

                sItem = xeAdd.GetAttribute("name");
                lwiItem.SubItems.Add(sItem);

                // Empty send-state column, the same as for rows built in RefreshHostList.
                lwiItem.SubItems.Add("");

                sItem = xeAdd.GetAttribute("_update");
                if (sItem != null && sItem.Length > 0)
                {
                    int[] iDt = new int[6] { 0, 0, 0, 0, 0, 0 };
                    int iRe = iDt[0] = iDt[1] = iDt[2] = iDt[3] = iDt[4] = iDt[5] = 0;
                    foreach (string strtm in sItem.Split(' '))
                    {
                        int.TryParse(strtm, out iDt[iRe++]);
                    }
                    DateTime dtChange = new DateTime(iDt[0], iDt[1], iDt[2], iDt[3], iDt[4], iDt[5]);
                    sItem = dtChange.ToString();
                }
                lwiItem.SubItems.Add(sItem);

                sItem = xeAdd.GetAttribute("category");
                lwiItem.SubItems.Add(sItem);

                sItem = xeAdd.GetAttribute("id");
                lwiItem.SubItems.Add(sItem);
                // The new row gets no LED sub-items, so the LED dropdown ignores it and a send
                // uses LED 0.
                lwiItem.ToolTipText = null;

                // Clearing the selection first, with MultiSelect off, leaves the new row as the
                // only selected row. That runs hostlist_SelectedIndexChanged for the new row's
                // category.
                lstHost.SelectedItems.Clear();
                blload = blTemp;
                lwiItem.Selected = true;
            }
            catch { }
        }
        private void hostremove_Click(object sender, EventArgs e)
        {
            RemoveCurrent(true);
        }
        private void hostHostSet_Click(object sender, EventArgs e)
        {
            if (lstHost.Items.Count < 1) return;
            #region ---处理数据---
            List<ListViewItem> lstCurs = new List<ListViewItem>();
            // MultiSelect is off, so this collects at most one row, and only for the four device
            // categories. PCWIN and FTPS rows make the method return without opening a dialog.
            if (lstHost.SelectedItems != null && lstHost.SelectedItems.Count > 0)
            {
                foreach (ListViewItem lviItem in lstHost.SelectedItems)
                {
                    XmlElement xeCurrent = (XmlElement)lviItem.Tag;
                    if (xeCurrent != null)
                    {
                        switch (xeCurrent.GetAttribute("category"))
                        {
                            case "ARM9":
                            case "ARMA8":
                            case "ATOM":
                            case "SILVER":
                                lstCurs.Add(lviItem);
                                break;
                        }
                    }
                }
            }
            if (lstCurs.Count < 1) return;
            #endregion

            // HostSetup gets the row list, and whether the IP changed is read back from _bIP after
            // the dialog closes.
            HostSetup hsSetup = new HostSetup(lstCurs);
            hsSetup.ShowDialog();
            hsSetup.Dispose();
            // After an IP change on a single row, the ip column is refreshed from the element's
            // first network child and the name column from the element itself.
            if (lstCurs.Count == 1 && hsSetup._bIP)
            {
                foreach (ListViewItem lviItem in lstCurs)
                {
                    XmlElement xeCurrent = (XmlElement)lviItem.Tag;
                    if (xeCurrent != null)
                    {
                        XmlElement xeTemp = XmlOperate.GetXmlByName(xeCurrent, "network", 0);
                        // Without a network child nothing is refreshed, and bSearched stays
                        // unchanged.
                        if (xeTemp == null) return;
                        if (lviItem.SubItems.Count >= 2) lviItem.SubItems[1].Text = xeTemp.GetAttribute("ip");
                        if (lviItem.SubItems.Count >= 3) lviItem.SubItems[2].Text = xeCurrent.GetAttribute("name");
                    }
                }
                // Sets the shared bSearched flag only after this IP change.
                DataCenter.bSearched = true;
            }
            lstCurs.Clear();
        }
        #endregion

        #region 对功能按钮 1个 btnFtpSet_Click
        private void btnFtpSet_Click(object sender, EventArgs e)
        {
            if (lstHost.SelectedItems == null || lstHost.SelectedItems.Count <= 0) return;
            // Edits only the first selected row; with MultiSelect off it is the only selected row.
            ListViewItem lviItem = lstHost.SelectedItems[0];
            if (lviItem == null) return;
            XmlElement xeItem = (XmlElement)lviItem.Tag;
            // Any category not listed below opens no dialog and changes nothing.
            switch (xeItem.GetAttribute("category"))
            {
                // FTP servers are edited with the host list passed in, device hosts with a null
                // list; the IP and name columns show the edited values.
                case "FTPS":
                    {
                        HostInfo lstTil = new HostInfo(dataMain, xeHosts, (XmlElement)lviItem.Tag);
                        DialogResult dr = lstTil.ShowDialog();
                        lstTil.Dispose();
                        if (dr != DialogResult.OK) return;
                        // Only the FTPS path guards the column update, so an exception there is
                        // swallowed and the columns keep their old text.
                        try
                        {
                            lviItem.SubItems[1].Text = lstTil.xmlHost.GetAttribute("ip");
                            lviItem.SubItems[2].Text = lstTil.xmlHost.GetAttribute("name");
                        }
                        catch { }
                        break;
                    }
                case "ARM9":
                case "ARMA8":
                case "ATOM":
                case "SILVER":
                    {
                        HostInfo lstTil = new HostInfo(dataMain, null, (XmlElement)lviItem.Tag);
                        DialogResult dr = lstTil.ShowDialog();
                        lstTil.Dispose();
                        if (dr != DialogResult.OK) return;
                        lviItem.SubItems[1].Text = lstTil.xmlHost.GetAttribute("ip");
                        lviItem.SubItems[2].Text = lstTil.xmlHost.GetAttribute("name");
                        break;
                    }
                case "PCWIN":
                    {
                        HostInfo lstTil = new HostInfo(dataMain, null, (XmlElement)lviItem.Tag);
                        DialogResult dr = lstTil.ShowDialog();
                        lstTil.Dispose();
                        if (dr != DialogResult.OK) return;
                        lviItem.SubItems[1].Text = lstTil.xmlHost.GetAttribute("ip");
                        lviItem.SubItems[2].Text = lstTil.xmlHost.GetAttribute("name");
                        break;
                    }
            }
        }
        #endregion
        #region  接受子窗体 1个 cbo_SelectedIndexChanged
        /// <summary>
        /// 设置下拉框选择
        /// </summary>
        private void cbo_SelectedIndexChanged(object sender)
        {
            if (bLoad) return;
            // Acts only on a row that has LED cells at positions 7 and 8, which rows get only when
            // a path and several LED indexes are present.
            if (lviDownGet == null || lviDownGet.SubItems.Count < 9) return;
            string sTmp = cboLeds.GetItemText();
            if (sTmp == null) return;
            // Column 7 shows the label and number, and sub-item 8 keeps the bare number that
            // btnSend_Click sends.
            lviDownGet.SubItems[7].Text = sxmml + ":LED " + sTmp;
            lviDownGet.SubItems[8].Text = sTmp;
        }
        #endregion

        #region -----新增---
        private void lstHost_MouseClick(object sender, MouseEventArgs e)
        {
            // Without the dropdown, that is with one LED index or none, clicks need no handling.
            if (cboLeds == null) return;
            // Every click hides the dropdown first, so clicking anywhere else ends an LED edit.
            cboLeds.Visible = false;
            // The row under the pointer becomes the edit target only if it has LED cells and the
            // click falls inside column 7's cell.
            lviDownGet = lstHost.GetItemAt(e.X, e.Y);
            if (lviDownGet == null || lviDownGet.SubItems.Count < 9)
            {
                lviDownGet = null;
                return;
            }
            Rectangle rect = lviDownGet.SubItems[7].Bounds;
            if (!rect.Contains(e.Location))
            {
                lviDownGet = null;
                return;
            }

            // The cell bounds are relative to the list, while the dropdown is a child of the form.
            // The list sits at (4, 6) on the form, and the +5 and +7 shift moves the dropdown onto
            // the cell.
            cboLeds.Bounds = new Rectangle(rect.Left + 5, rect.Top + 7, rect.Width, rect.Height);
            cboLeds.Visible = true;
        }
        private void chbSendSame_CheckedChanged(object sender, EventArgs e)
        {
            // Skipped during construction, when the box is set from DataCenter.bSendSame; after
            // that, every toggle writes through to that shared flag.
            if (bLoad) return;
            if (!chbSendSame.Checked)
            {
                DataCenter.bSendSame = false;
            }
            else
            {
                DataCenter.bSendSame = true;
            }
        }
        private void btnHostTime_Click(object sender, EventArgs e)
        {
            if (lstHost.SelectedItems == null || lstHost.SelectedItems.Count < 1) return;
            XmlElement xeCurrent = (XmlElement)lstHost.SelectedItems[0].Tag;
            if (xeCurrent == null) return;
            // PCWIN and FTPS hosts are excluded; every other category, unknown ones included,
            // opens the time dialog.
            switch (xeCurrent.GetAttribute("category"))
            {
                case "PCWIN":
                case "FTPS":
                    return;
            }
            // Always uses type 1, LED 0 and DataCenter.GetRunTemp() as the path, whatever this
            // form was opened with.
            HostTimeSend hts = new HostTimeSend(xeCurrent, 1, "0", DataCenter.GetRunTemp());
            hts.ShowDialog();
            hts.Dispose();
            string sMessage = null;
            // Codes 1 to 8 report their failure text, and any other code, including 0, reports
            // completion. Either way the result appears in a dialog.
            switch (hts.iError)
            {
                case 1: sMessage = DataCenter.GetValueByKey("linkfail",3); break;
                case 2: sMessage = DataCenter.GetValueByKey("checkspace",3); break;
                case 3: sMessage = DataCenter.GetValueByKey("terilnoxmml",3); break;
                case 4: sMessage = DataCenter.GetValueByKey("terilnoTime",3); break;
                case 5: sMessage = DataCenter.GetValueByKey("cancelselectstore",3); break;
                case 6: sMessage = DataCenter.GetValueByKey("sendfilenoexist",3); break;
                case 7: sMessage = DataCenter.GetValueByKey("sendfilefail",3); break;
                case 8: sMessage = DataCenter.GetValueByKey("cancelsend",3); break;
                default: sMessage = DataCenter.GetValueByKey("complated",3); break;
            }
            DataCenter.ShowDig(null, sMessage, 3, 1, this);
        }
        #endregion

        #region 自定义函数---3个 FalseChecked  RefreshHostList RemoveCurrent
        //统一取消列表选中
        private void FalseChecked()
        {
            // blload is not set here, so each uncheck raises hostlist_ItemChecked. That handler
            // updates the buttons and the select-all box and selects the row.
            foreach (ListViewItem lwi in lstHost.Items)
            {
                if (lwi.Checked)
                {
                    lwi.Checked = false;
                }
            }
        }
        /// <summary>
        /// 刷新终端清单
        /// </summary>
        private void RefreshHostList()
        {
            int iIndex = 0;
            ListViewItem lstTil = null;

            // Clears all rows, so any check mark, selection and send-state text is lost; the
            // rebuild reflects the current children of xeHosts.
            lstHost.Items.Clear();
            btnSend.Enabled = btnRemove.Enabled = false;					  //禁止按钮无相应属性
            // With no host element the list stays empty, and send and remove stay disabled.
            if (xeHosts == null) return;
            string sItem;
            string sType;
            // Guarded with blload so that building rows raises no check handling; the earlier
            // value is restored at the end.
            bool blTemp = blload;
            blload = true;
            iIndex = 1;
            // Rows are numbered from 1 in child order.
            foreach (XmlElement xe in xeHosts.ChildNodes)
            {
                {
                    sType = xe.GetAttribute("category");
                    lstTil = lstHost.Items.Add(iIndex.ToString());
                    lstTil.Checked = false;
                    lstTil.Tag = (object)xe;
                    sItem = xe.GetAttribute("ip");
                    lstTil.SubItems.Add(sItem);

                    sItem = xe.GetAttribute("name");
                    lstTil.SubItems.Add(sItem);

                    lstTil.SubItems.Add("");

                    sItem = xe.GetAttribute("_update");
                    if (sItem != null && sItem.Length > 0)
                    {
                        int[] iDt = new int[6] { 0, 0, 0, 0, 0, 0 };
                        int iRe = iDt[0] = iDt[1] = iDt[2] = iDt[3] = iDt[4] = iDt[5] = 0;
                        foreach (string strtm in sItem.Split(' '))
                        {
                            int.TryParse(strtm, out iDt[iRe++]);
                        }
                        DateTime dtChange = new DateTime(iDt[0], iDt[1], iDt[2], iDt[3], iDt[4], iDt[5]);
                        sItem = dtChange.ToString();
                    }
                    lstTil.SubItems.Add(sItem);

                    sItem = sType;
                    lstTil.SubItems.Add(sItem);

                    sItem = xe.GetAttribute("id");
                    lstTil.SubItems.Add(sItem);
                    // LED cells are added only when a send path is given. With several LED indexes
                    // each row starts at the first index; with one or none the LED column header
                    // is removed.
                    if (sDirPare != null)
                    {
                        if (lstLeds != null && lstLeds.Count > 1)
                        {
                            lstTil.SubItems.Add(sxmml + ":LED " + lstLeds[0]);
                            // The bare number is a ninth sub-item with no column of its own, so it
                            // stays hidden and serves btnSend_Click and the dropdown.
                            lstTil.SubItems.Add(lstLeds[0].ToString());
                        }
                        else
                        {
                            this.lstHost.Columns.Remove(this.chLed);
                        }
                    }
                    iIndex++;
                }
            }
            blload = blTemp;
        }
        /// <summary>
        /// 删除清单记录,bCheck为真时删除勾选记录,否则删除全部非FTPS记录
        /// </summary>
        private void RemoveCurrent(bool bCheck)
        {
            #region ---处理数据---
            // Targets are copied into a list before anything is removed, because removing rows
            // while enumerating CheckedItems or Items would change the collection being
            // enumerated.
            List<ListViewItem> lstCurs = new List<ListViewItem>();
            if (bCheck)
            {
                if (lstHost.CheckedItems != null && lstHost.CheckedItems.Count > 0)
                {
                    foreach (ListViewItem lviItem in lstHost.CheckedItems)
                    {
                        lstCurs.Add(lviItem);
                    }
                }
            }
            else
            {
                foreach (ListViewItem lviItem in lstHost.Items)
                {
                    // The search path keeps FTPS rows, matched on the category text in column 5.
                    if (lviItem.SubItems[5] != null && lviItem.SubItems[5].Text != "FTPS")
                    {
                        lstCurs.Add(lviItem);
                    }
                }
            }
            // With nothing to remove there is no prompt.
            if (lstCurs.Count < 1) return;
            #endregion

            #region ---提醒---
            // Only checked-row removal asks for confirmation; the search path removes rows
            // silently.
            if (bCheck)
            {
                DialogResult dr = DataCenter.ShowDig(null, DataCenter.GetValueByKey("removerecordconfirm",3), 4, 4, this);
                if (dr != DialogResult.OK) return;
            }
            #endregion

            #region ---删除清单---
            foreach (ListViewItem lwi in lstCurs)
            {
                if (bCheck)
                {
                    // Only checked-row removal deletes the host through DataCenter; the search
                    // path just empties the view before it is rebuilt.
                    DataCenter.RemoveHost((XmlElement)lwi.Tag);
                }
                lstHost.Items.Remove(lwi);
            }
            lstCurs.Clear();
            // Renumbers the index column by position so that gaps left by removed rows close. For
            // example, removing the second of three rows turns 1, 3 into 1, 2.
            foreach (ListViewItem lwi in lstHost.Items)
            {
                lwi.Text = (lwi.Index + 1).ToString();
            }
            // blload keeps chebAll_CheckedChanged from acting when an emptied list clears the
            // select-all box.
            blload = true;
            if (lstHost.Items.Count == 0) chebAll.Checked = false;
            blload = false;
            #endregion
        }
        #endregion
    }
}
