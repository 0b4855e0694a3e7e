namespace elvelia.PopForm
{
    partial class PagePlay
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btnAuto = new System.Windows.Forms.Button();
            this.btnPrev = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.lstvXmml = new System.Windows.Forms.ListView();
            this.chIndex = new System.Windows.Forms.ColumnHeader();
            this.chFile = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // btnAuto
            // 
            this.btnAuto.Location = new System.Drawing.Point(300, 51);
            this.btnAuto.Name = "btnAuto";
            this.btnAuto.Size = new System.Drawing.Size(75, 23);
            this.btnAuto.TabIndex = 1;
            this.btnAuto.Tag = "auto";
            this.btnAuto.Text = "auto";
            this.btnAuto.UseVisualStyleBackColor = true;
            this.btnAuto.Click += new System.EventHandler(this.btn_Click);
            // 
            // btnPrev
            // 
            this.btnPrev.Location = new System.Drawing.Point(300, 108);
            this.btnPrev.Name = "btnPrev";
            this.btnPrev.Size = new System.Drawing.Size(75, 23);
            this.btnPrev.TabIndex = 2;
            this.btnPrev.Tag = "prev";
            this.btnPrev.Text = "preview";
            this.btnPrev.UseVisualStyleBackColor = true;
            this.btnPrev.Click += new System.EventHandler(this.btn_Click);
            // 
            // btnNext
            // 
            this.btnNext.Location = new System.Drawing.Point(300, 165);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(75, 23);
            this.btnNext.TabIndex = 3;
            this.btnNext.Tag = "next";
            this.btnNext.Text = "next";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btn_Click);
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(300, 222);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(75, 23);
            this.btnExit.TabIndex = 3;
            this.btnExit.Tag = "exit";
            this.btnExit.Text = "exit";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btn_Click);
            // 
            // lstvXmml
            // 
            this.lstvXmml.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chIndex,
            this.chFile});
            this.lstvXmml.FullRowSelect = true;
            this.lstvXmml.GridLines = true;
            this.lstvXmml.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lstvXmml.Location = new System.Drawing.Point(8, 9);
            this.lstvXmml.MultiSelect = false;
            this.lstvXmml.Name = "lstvXmml";
            this.lstvXmml.Size = new System.Drawing.Size(286, 268);
            this.lstvXmml.TabIndex = 0;
            this.lstvXmml.UseCompatibleStateImageBehavior = false;
            this.lstvXmml.View = System.Windows.Forms.View.Details;
            this.lstvXmml.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lstvXmml_MouseDown);
            // 
            // chIndex
            // 
            this.chIndex.Text = "";
            this.chIndex.Width = 32;
            // 
            // chFile
            // 
            this.chFile.Text = "";
            this.chFile.Width = 244;
            // 
            // PagePlay
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(168, 213, 235);
            this.ClientSize = new System.Drawing.Size(387, 283);
            this.Controls.Add(this.lstvXmml);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnPrev);
            this.Controls.Add(this.btnAuto);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PagePlay";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "PagePlay";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button btnAuto;
        private System.Windows.Forms.Button btnPrev;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.ListView lstvXmml;
        private System.Windows.Forms.ColumnHeader chIndex;
        private System.Windows.Forms.ColumnHeader chFile;
    }
}
