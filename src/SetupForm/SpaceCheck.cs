/*
 * Shows a dialog for choosing which storage card on a connected device receives data, built from
 * text lines of the form "blockSize totalBlocks freeBlocks mountPath". Both public constructors
 * first run the private one, which loads localized captions, then call SetSpaceCheck.
 * SetSpaceCheck labels each recognised card with its free and total MB, records sizes in KB per
 * radio button and picks a default card. Each card's clean-up button opens RemainSpaceDeal for
 * that card and refreshes the label and free size from it. Confirming writes the choice into
 * DataCenter.sSendSame as "clearFlag;mountDir;freeKB;totalKB", and the second constructor reads
 * that value back to preselect the same card.
 */
namespace elvelia.SetupForm
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class SpaceCheck : Form
    {
        private IContainer components;
        /// <summary>
        /// Read only by brnSure_Click, which writes it as the leading "1" or "0" field of
        /// DataCenter.sSendSame.
        /// </summary>
        public bool bClearMeroy;
        private Button brnSure;
        private Button btnCancel;
        private Button button1;
        private Button buttonCF;
        private Button buttonInter;
        private Button buttonSD;
        private Button buttonUSB;
        /// <summary>
        /// Device connection handle, passed unchanged to every RemainSpaceDeal this form opens.
        /// </summary>
        private nint connectDC;
        /// <summary>
        /// Free space per card in KB, keyed by the card's radio button. A card gets an entry
        /// exactly when its mount appears in the input, and only then is its clean-up button
        /// enabled, so the click handlers' lookups always find their key.
        /// </summary>
        private Dictionary<RadioButton, long> dirSpaceFree;
        /// <summary>
        /// Total size per card in KB; the clean-up handlers read it but never change it.
        /// </summary>
        private Dictionary<RadioButton, long> dirSpaceTotal;
        private long freeRapacityAfterClean;
        private GroupBox groupBox1;
        private Label lblSpace;
        private Label lblTip;
        /// <summary>
        /// KB sizes of the card taken on OK; they stay 0 if no enabled card was checked.
        /// </summary>
        public long _lSpaceFree = 0L;
        public long _lspaceTotal = 0L;
        /// <summary>
        /// Raw input line of each card, handed to that card's clean-up dialog; it stays empty for a
        /// card that was not listed.
        /// </summary>
        private string strInter = "";
        private string strUSB = "";
        private string strSD = "";
        private string strCF = "";
        /// <summary>
        /// Chosen mount directory with a trailing slash, e.g. "/mnt/sd/", in the same form as the
        /// radio button Tags. It is null until restored from sSendSame or set on OK.
        /// </summary>
        public string sDir;
        private RadioButton rbtnInCard;
        private RadioButton rbtnCF;
        private RadioButton rbtnSD;
        private RadioButton rbtnUSB;

        /// <summary>
        /// Builds the controls, places the form at po and replaces designer captions with localized
        /// text, with sip as the title prefix. The dictionaries are created here, so SetSpaceCheck
        /// can only run after this constructor, which the public constructors ensure by chaining to
        /// it.
        /// </summary>
        private SpaceCheck(Point po, string sip)
        {
            this.InitializeComponent();
            base.Location = po;
            this.Text = sip + ":" + DataCenter.GetValueByKey("selectcard", 3);
            this.rbtnInCard.Text = DataCenter.GetValueByKey("incard", 3);
            this.rbtnCF.Text = DataCenter.GetValueByKey("cfcard", 3);
            this.rbtnSD.Text = DataCenter.GetValueByKey("sdcard", 3);
            this.rbtnUSB.Text = DataCenter.GetValueByKey("usbcard", 3);
            this.btnCancel.Text = DataCenter.GetValueByKey("cancel", 3);
            this.brnSure.Text = DataCenter.GetValueByKey("ok", 3);
            this.lblTip.Text = DataCenter.GetValueByKey("mattersizecom", 3);
            this.buttonInter.Text = DataCenter.GetValueByKey("spaceClean", 3);
            this.buttonCF.Text = DataCenter.GetValueByKey("spaceClean", 3);
            this.buttonSD.Text = DataCenter.GetValueByKey("spaceClean", 3);
            this.buttonUSB.Text = DataCenter.GetValueByKey("spaceClean", 3);
            this.dirSpaceFree = new Dictionary<RadioButton, long>();
            this.dirSpaceTotal = new Dictionary<RadioButton, long>();
        }

        private void SetSpaceCheck(string[] svals, bool bset)
        {
            string sTotalTip = DataCenter.GetValueByKey("cardmemory", 3);
            string sFreeTip = DataCenter.GetValueByKey("overcard", 3);
            if ((DataCenter.sSendSame != null) && (DataCenter.sSendSame.Length > 1))
            {
                // With bset true, the card stored by a previous OK is taken from the second ';'
                // field, e.g. "0;/mnt/sd/;1000000;4000000" gives "/mnt/sd/".
                if (bset)
                {
                    string[] saSame = DataCenter.sSendSame.Split(new char[] { ';' });
                    if (saSame.Length >= 2)
                    {
                        this.sDir = saSame[1].Trim();
                    }
                }
            }
            long lBlockSize = 0L;
            long lMaxFree = 0L;
            long lBlocks = 0L;
            long lFreeBlocks = 0L;
            long lFreeMB = 0L;
            long lTotalMB = 0L;
            long lFreeKB = 0L;
            long lTotalKB = 0L;
            // Null input leaves every card and clean-up button disabled, as the designer set them.
            if (svals == null)
            {
                return;
            }
            else
            {
                foreach (string sLine in svals)
                {
                    // Fields are split on single spaces; lines with fewer than four fields are
                    // skipped.
                    string[] strSetting = sLine.Split(new char[] { ' ' });
                    if ((strSetting != null) && (strSetting.Length >= 4))
                    {
                        bool bMostFree = false;
                        RadioButton rb = null;
                        Button button = null;
                        // A field that fails to parse becomes 0. Example: blockSize 4096, 1000000
                        // blocks and 250000 free give total 4000000 KB and 3906 MB, and free
                        // 1000000 KB and 976 MB. The MB values are truncated by integer division.
                        long.TryParse(strSetting[0], out lBlockSize);
                        long.TryParse(strSetting[1], out lBlocks);
                        lTotalKB = (lBlockSize * lBlocks) / 1024L;
                        lTotalMB = (lBlockSize * lBlocks) / 1048576L;
                        long.TryParse(strSetting[2], out lFreeBlocks);
                        lFreeKB = (lBlockSize * lFreeBlocks) / 1024L;
                        lFreeMB = lFreeKB / 1024L;
                        // lMaxFree tracks the largest free count seen so far. bMostFree marks the
                        // line that raised it, so the card with the most free space becomes the
                        // default choice when no card was carried over.
                        if (lMaxFree < lFreeBlocks)
                        {
                            lMaxFree = lFreeBlocks;
                            bMostFree = true;
                        }
                        // Only four mount paths are recognised, two of them for the internal card.
                        // Any other line leaves rb null and is ignored, although it has already
                        // raised lMaxFree. Each label appends the sizes to the caption text it
                        // already has.
                        string sMount = strSetting[3];
                        string sLabel;
                        switch (sMount)
                        {
                            case "/xmstudio/media":
                            case "/nand/media":
                                sLabel = this.rbtnInCard.Text;
                                this.rbtnInCard.Text = sLabel + "(" + sFreeTip + ":" + lFreeMB.ToString() + " MB / " + sTotalTip + ":" + lTotalMB.ToString() + " MB)";
                                // The Tag is the mount plus "/", e.g. "/mnt/sd/". It is compared
                                // with sDir below and returned by brnSure_Click.
                                this.rbtnInCard.Tag = strSetting[3] + "/";
                                rb = this.rbtnInCard;
                                button = this.buttonInter;
                                this.strInter = sLine;
                                break;
                            case "/mnt/sd":
                                sLabel = this.rbtnSD.Text;
                                this.rbtnSD.Text = sLabel + "(" + sFreeTip + ":" + lFreeMB.ToString() + " MB / " + sTotalTip + ":" + lTotalMB.ToString() + " MB)";
                                this.rbtnSD.Tag = strSetting[3] + "/";
                                rb = this.rbtnSD;
                                button = this.buttonSD;
                                this.strSD = sLine;
                                break;
                            case "/mnt/usb":
                                sLabel = this.rbtnUSB.Text;
                                this.rbtnUSB.Text = sLabel + "(" + sFreeTip + ":" + lFreeMB.ToString() + " MB / " + sTotalTip + ":" + lTotalMB.ToString() + " MB)";
                                this.rbtnUSB.Tag = strSetting[3] + "/";
                                rb = this.rbtnUSB;
                                button = this.buttonUSB;
                                this.strUSB = sLine;
                                break;
                            case "/mnt/cf":
                                sLabel = this.rbtnCF.Text;
                                this.rbtnCF.Text = sLabel + "(" + sFreeTip + ":" + lFreeMB.ToString() + " MB / " + sTotalTip + ":" + lTotalMB.ToString() + " MB)";
                                this.rbtnCF.Tag = strSetting[3] + "/";
                                rb = this.rbtnCF;
                                button = this.buttonCF;
                                this.strCF = sLine;
                                break;
                        }
                        if (rb != null)
                        {
                            // A full card cannot be selected, but its clean-up button is still
                            // enabled so space can be freed. Both branches record sizes so the
                            // clean-up handlers can look them up. Dictionary.Add throws
                            // ArgumentException if the same card appears on two lines.
                            if (lFreeBlocks == 0L)
                            {
                                rb.Enabled = false;
                                button.Enabled = true;
                                this.dirSpaceFree.Add(rb, lFreeKB);
                                this.dirSpaceTotal.Add(rb, lTotalKB);
                            }
                            else
                            {
                                rb.Enabled = true;
                                button.Enabled = true;
                                this.dirSpaceFree.Add(rb, lFreeKB);
                                this.dirSpaceTotal.Add(rb, lTotalKB);
                            }
                            // Checking a radio button unchecks the others in groupBox1, so the
                            // last line that raised the maximum wins. If sDir is an empty string,
                            // neither this nor the restore below applies, and the designer's check
                            // on rbtnInCard remains.
                            if ((bMostFree && (rb != null)) && (this.sDir == null))
                            {
                                rb.Checked = true;
                            }
                            // A card matching the stored directory is forced enabled and checked
                            // even with zero free blocks, overriding the default.
                            if (((this.sDir != null) && (this.sDir.Length > 0)) && (this.sDir == rb.Tag.ToString()))
                            {
                                rb.Enabled = true;
                                rb.Checked = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This variant shows no required-size text and restores no earlier choice (bset false), so
        /// the default is the card with the most free blocks.
        /// </summary>
        public SpaceCheck(nint connectDC, string[] svals, Point po, string ip) : this(po, ip)
        {
            this.connectDC = connectDC;
            this.SetSpaceCheck(svals, false);
            base.Height = 230;
        }

        public SpaceCheck(nint connectDC, string[] svals, long lspc, Point po, string ip) : this(po, ip)
        {
            this.connectDC = connectDC;
            string sNeedTip = DataCenter.GetValueByKey("neededspacesize", 3);
            // lspc is treated as KB and divided by 1024 for MB, e.g. 2560 shows "2.5 MB"; anything
            // under 1024 shows "<1MB".
            if (lspc < 1024L)
            {
                this.lblSpace.Text = sNeedTip + ": <1MB";
            }
            else
            {
                this.lblSpace.Text = sNeedTip + ": " + (((double) lspc / 1024.0)).ToString("f1") + " MB";
            }
            this.SetSpaceCheck(svals, true);
        }

        /// <summary>
        /// Only a card that is both checked and enabled is taken. If none qualifies, sDir and the
        /// sizes keep their earlier values, and a null sDir concatenates as empty. Example result:
        /// "0;/mnt/sd/;1000000;4000000". The Cancel button closes through its DialogResult and
        /// leaves sSendSame untouched.
        /// </summary>
        private void brnSure_Click(object sender, EventArgs e)
        {
            if (this.rbtnInCard.Checked && this.rbtnInCard.Enabled)
            {
                this.sDir = this.rbtnInCard.Tag.ToString();
                this._lSpaceFree = this.dirSpaceFree[this.rbtnInCard];
                this._lspaceTotal = this.dirSpaceTotal[this.rbtnInCard];
            }
            else if (this.rbtnCF.Checked && this.rbtnCF.Enabled)
            {
                this.sDir = this.rbtnCF.Tag.ToString();
                this._lSpaceFree = this.dirSpaceFree[this.rbtnCF];
                this._lspaceTotal = this.dirSpaceTotal[this.rbtnCF];
            }
            else if (this.rbtnSD.Checked && this.rbtnSD.Enabled)
            {
                this.sDir = this.rbtnSD.Tag.ToString();
                this._lSpaceFree = this.dirSpaceFree[this.rbtnSD];
                this._lspaceTotal = this.dirSpaceTotal[this.rbtnSD];
            }
            else if (this.rbtnUSB.Checked && this.rbtnUSB.Enabled)
            {
                this.sDir = this.rbtnUSB.Tag.ToString();
                this._lSpaceFree = this.dirSpaceFree[this.rbtnUSB];
                this._lspaceTotal = this.dirSpaceTotal[this.rbtnUSB];
            }
            DataCenter.sSendSame = (this.bClearMeroy ? "1" : "0") + ";" + this.sDir + ";" + this._lSpaceFree.ToString() + ";" + this._lspaceTotal;
            base.DialogResult = DialogResult.OK;
            base.Close();
        }

        private void buttonCF_Click(object sender, EventArgs e)
        {
            string sTotalTip = DataCenter.GetValueByKey("cardmemory", 3);
            string sFreeTip = DataCenter.GetValueByKey("overcard", 3);
            // The clean-up dialog is built with this card's own sizes (KB in the dictionaries, MB in
            // the dialog), which each clean-up of the card updates.
            RemainSpaceDeal deal = new RemainSpaceDeal(this.connectDC, this.strCF, this.dirSpaceTotal[this.rbtnCF] / 1024L, this.dirSpaceFree[this.rbtnCF] / 1024L, 0L, DataCenter.GetValueByKey("cfcard", 3));
            // The form hides while the modal clean-up dialog runs and reappears after it closes.
            base.Visible = false;
            deal.ShowDialog(this);
            base.Visible = true;
            // The label is rebuilt from the localized base name, because the current text already
            // carries a size suffix. Free MB goes back into the dictionary as KB (976 becomes
            // 999424), so the truncated remainder is lost. The total entry keeps its original
            // value. Enabled can only turn on, so a card disabled for being full becomes
            // selectable once clean-up reports free space.
            this.rbtnCF.Text = DataCenter.GetValueByKey("cfcard", 3) + "(" + sFreeTip + ":" + deal.freeRapacity.ToString() + " MB / " + sTotalTip + ":" + deal.totalRapacity.ToString() + " MB)";
            this.dirSpaceFree[this.rbtnCF] = deal.freeRapacity * 1024L;
            this.rbtnCF.Enabled = this.rbtnCF.Enabled || (deal.freeRapacity > 0L);
            deal.Dispose();
        }

        private void buttonInter_Click(object sender, EventArgs e)
        {
            string sTotalTip = DataCenter.GetValueByKey("cardmemory", 3);
            string sFreeTip = DataCenter.GetValueByKey("overcard", 3);
            // Same steps as buttonCF_Click, for the internal card, using strInter and the
            // rbtnInCard entries.
            RemainSpaceDeal deal = new RemainSpaceDeal(this.connectDC, this.strInter, this.dirSpaceTotal[this.rbtnInCard] / 1024L, this.dirSpaceFree[this.rbtnInCard] / 1024L, 0L, DataCenter.GetValueByKey("incard", 3));
            base.Visible = false;
            deal.ShowDialog(this);
            base.Visible = true;
            this.rbtnInCard.Text = DataCenter.GetValueByKey("incard", 3) + "(" + sFreeTip + ":" + deal.freeRapacity.ToString() + " MB / " + sTotalTip + ":" + deal.totalRapacity.ToString() + " MB)";
            this.dirSpaceFree[this.rbtnInCard] = deal.freeRapacity * 1024L;
            this.rbtnInCard.Enabled = this.rbtnInCard.Enabled || (deal.freeRapacity > 0L);
            deal.Dispose();
        }

        private void buttonSD_Click(object sender, EventArgs e)
        {
            string sTotalTip = DataCenter.GetValueByKey("cardmemory", 3);
            string sFreeTip = DataCenter.GetValueByKey("overcard", 3);
            // Same steps as buttonCF_Click, for the SD card, using strSD and the rbtnSD entries.
            RemainSpaceDeal deal = new RemainSpaceDeal(this.connectDC, this.strSD, this.dirSpaceTotal[this.rbtnSD] / 1024L, this.dirSpaceFree[this.rbtnSD] / 1024L, 0L, DataCenter.GetValueByKey("sdcard", 3));
            base.Visible = false;
            deal.ShowDialog(this);
            base.Visible = true;
            this.rbtnSD.Text = DataCenter.GetValueByKey("sdcard", 3) + "(" + sFreeTip + ":" + deal.freeRapacity.ToString() + " MB / " + sTotalTip + ":" + deal.totalRapacity.ToString() + " MB)";
            this.dirSpaceFree[this.rbtnSD] = deal.freeRapacity * 1024L;
            this.rbtnSD.Enabled = this.rbtnSD.Enabled || (deal.freeRapacity > 0L);
            deal.Dispose();
        }

        private void buttonUSB_Click(object sender, EventArgs e)
        {
            string sTotalTip = DataCenter.GetValueByKey("cardmemory", 3);
            string sFreeTip = DataCenter.GetValueByKey("overcard", 3);
            // Same steps as buttonCF_Click, for the USB card, using strUSB and the rbtnUSB
            // entries.
            RemainSpaceDeal deal = new RemainSpaceDeal(this.connectDC, this.strUSB, this.dirSpaceTotal[this.rbtnUSB] / 1024L, this.dirSpaceFree[this.rbtnUSB] / 1024L, 0L, DataCenter.GetValueByKey("usbcard", 3));
            base.Visible = false;
            deal.ShowDialog(this);
            base.Visible = true;
            this.rbtnUSB.Text = DataCenter.GetValueByKey("usbcard", 3) + "(" + sFreeTip + ":" + deal.freeRapacity.ToString() + " MB / " + sTotalTip + ":" + deal.totalRapacity.ToString() + " MB)";
            this.dirSpaceFree[this.rbtnUSB] = deal.freeRapacity * 1024L;
            this.rbtnUSB.Enabled = this.rbtnUSB.Enabled || (deal.freeRapacity > 0L);
            deal.Dispose();
        }

        /// <summary>
        /// Designer components are disposed only when called with disposing true, then Form
        /// releases the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Every card radio button and clean-up button starts disabled, and rbtnInCard starts
        /// checked. Until SetSpaceCheck enables a card, the internal card is therefore the checked
        /// but unusable choice. Most captions set here are replaced by localized text in the
        /// private constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTip = new Label();
            this.brnSure = new Button();
            this.btnCancel = new Button();
            this.lblSpace = new Label();
            this.rbtnInCard = new RadioButton();
            this.rbtnCF = new RadioButton();
            this.rbtnSD = new RadioButton();
            this.rbtnUSB = new RadioButton();
            this.groupBox1 = new GroupBox();
            this.buttonInter = new Button();
            this.buttonCF = new Button();
            this.buttonSD = new Button();
            this.buttonUSB = new Button();
            this.groupBox1.SuspendLayout();
            base.SuspendLayout();
            this.lblTip.AutoSize = true;
            this.lblTip.Location = new Point(12, 9);
            this.lblTip.Name = "lblTip";
            this.lblTip.Size = new Size(0x13c, 13);
            this.lblTip.TabIndex = 0;
            this.lblTip.Text = "Note: The material of the storage space is larger than the actual";
            this.brnSure.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.brnSure.Location = new Point(80, 0xbb);
            this.brnSure.Name = "brnSure";
            this.brnSure.Size = new Size(0x4b, 0x17);
            this.brnSure.TabIndex = 6;
            this.brnSure.Text = "sure";
            this.brnSure.UseVisualStyleBackColor = true;
            this.brnSure.Click += new EventHandler(this.brnSure_Click);
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(0x107, 0xbb);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(0x4b, 0x17);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.lblSpace.AutoSize = true;
            this.lblSpace.Location = new Point(12, 9);
            this.lblSpace.Name = "lblSpace";
            this.lblSpace.Size = new Size(0, 13);
            this.lblSpace.TabIndex = 9;
            this.rbtnInCard.AutoSize = true;
            this.rbtnInCard.Checked = true;
            this.rbtnInCard.Enabled = false;
            this.rbtnInCard.Location = new Point(4, 15);
            this.rbtnInCard.Name = "rbtnInCard";
            this.rbtnInCard.Size = new Size(0x47, 0x11);
            this.rbtnInCard.TabIndex = 1;
            this.rbtnInCard.TabStop = true;
            this.rbtnInCard.Text = "inter card";
            this.rbtnInCard.UseVisualStyleBackColor = true;
            this.rbtnCF.AutoSize = true;
            this.rbtnCF.Enabled = false;
            this.rbtnCF.Location = new Point(4, 0x30);
            this.rbtnCF.Name = "rbtnCF";
            this.rbtnCF.Size = new Size(0x3e, 0x11);
            this.rbtnCF.TabIndex = 2;
            this.rbtnCF.TabStop = true;
            this.rbtnCF.Text = "CF card";
            this.rbtnCF.UseVisualStyleBackColor = true;
            this.rbtnSD.AutoSize = true;
            this.rbtnSD.Enabled = false;
            this.rbtnSD.Location = new Point(4, 0x4e);
            this.rbtnSD.Name = "rbtnSD";
            this.rbtnSD.Size = new Size(0x3e, 0x11);
            this.rbtnSD.TabIndex = 3;
            this.rbtnSD.TabStop = true;
            this.rbtnSD.Text = "SD card";
            this.rbtnSD.UseVisualStyleBackColor = true;
            this.rbtnUSB.AutoSize = true;
            this.rbtnUSB.Enabled = false;
            this.rbtnUSB.Location = new Point(4, 0x6c);
            this.rbtnUSB.Name = "rbtnUSB";
            this.rbtnUSB.Size = new Size(0x2c, 0x11);
            this.rbtnUSB.TabIndex = 4;
            this.rbtnUSB.TabStop = true;
            this.rbtnUSB.Text = "USB";
            this.rbtnUSB.UseVisualStyleBackColor = true;
            this.groupBox1.Controls.Add(this.buttonUSB);
            this.groupBox1.Controls.Add(this.buttonSD);
            this.groupBox1.Controls.Add(this.buttonCF);
            this.groupBox1.Controls.Add(this.buttonInter);
            this.groupBox1.Controls.Add(this.rbtnUSB);
            this.groupBox1.Controls.Add(this.rbtnSD);
            this.groupBox1.Controls.Add(this.rbtnCF);
            this.groupBox1.Controls.Add(this.rbtnInCard);
            this.groupBox1.Location = new Point(11, 0x19);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(0x1a5, 0x90);
            this.groupBox1.TabIndex = 10;
            this.groupBox1.TabStop = false;
            this.buttonInter.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.buttonInter.Enabled = false;
            this.buttonInter.Location = new Point(0x14a, 12);
            this.buttonInter.Name = "buttonInter";
            this.buttonInter.Size = new Size(0x4b, 0x17);
            this.buttonInter.TabIndex = 11;
            this.buttonInter.Text = "空间清理";
            this.buttonInter.UseVisualStyleBackColor = true;
            this.buttonInter.Click += new EventHandler(this.buttonInter_Click);
            this.buttonCF.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.buttonCF.Enabled = false;
            this.buttonCF.Location = new Point(0x14a, 0x2d);
            this.buttonCF.Name = "buttonCF";
            this.buttonCF.Size = new Size(0x4b, 0x17);
            this.buttonCF.TabIndex = 12;
            this.buttonCF.Text = "空间清理";
            this.buttonCF.UseVisualStyleBackColor = true;
            this.buttonCF.Click += new EventHandler(this.buttonCF_Click);
            this.buttonSD.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.buttonSD.Enabled = false;
            this.buttonSD.Location = new Point(330, 0x4b);
            this.buttonSD.Name = "buttonSD";
            this.buttonSD.Size = new Size(0x4b, 0x17);
            this.buttonSD.TabIndex = 13;
            this.buttonSD.Text = "空间清理";
            this.buttonSD.UseVisualStyleBackColor = true;
            this.buttonSD.Click += new EventHandler(this.buttonSD_Click);
            this.buttonUSB.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.buttonUSB.Enabled = false;
            this.buttonUSB.Location = new Point(0x14a, 0x69);
            this.buttonUSB.Name = "buttonUSB";
            this.buttonUSB.Size = new Size(0x4b, 0x17);
            this.buttonUSB.TabIndex = 14;
            this.buttonUSB.Text = "空间清理";
            this.buttonUSB.UseVisualStyleBackColor = true;
            this.buttonUSB.Click += new EventHandler(this.buttonUSB_Click);
            base.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.FromArgb(0xa8, 0xd5, 0xeb);
            base.ClientSize = new Size(0x1bc, 0xd6);
            base.Controls.Add(this.groupBox1);
            base.Controls.Add(this.lblSpace);
            base.Controls.Add(this.btnCancel);
            base.Controls.Add(this.brnSure);
            this.Font = new Font("Tahoma", 8f);
            base.FormBorderStyle = FormBorderStyle.FixedSingle;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "SpaceCheck";
            base.ShowIcon = false;
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "space";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
