using System;
using System.Windows.Forms;

namespace AddonsDuck
{
    partial class AddonsDuck
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.DataGridView grid_addons;
        private ToolStrip toolStripTop;
        private System.Windows.Forms.ToolStripButton btn_choicewowPath;
        private System.Windows.Forms.StatusStrip statusStripBottom;
        private System.Windows.Forms.ToolStripProgressBar tls_progressbar;
        private System.Windows.Forms.ToolStripStatusLabel tls_lable;
        private System.Windows.Forms.ToolStripStatusLabel txt_wowpath;
        private System.Windows.Forms.TreeView treeViewCategory;
        private System.Windows.Forms.ToolStrip toolStripAddons;
        private System.Windows.Forms.ToolStripButton btn_previouspage;
        private System.Windows.Forms.ToolStripButton btn_nextpage;
        private System.Windows.Forms.ToolStripButton btn_reload;
        private System.Windows.Forms.ToolStripTextBox txt_searchfilter;
        private System.Windows.Forms.ToolStripComboBox cbb_gameVersionFlavor;

        private ProgressBar progressBarWebrequest;
        private DataGridViewImageColumn icon;
        private DataGridViewTextBoxColumn id;
        private DataGridViewTextBoxColumn name;
        private DataGridViewTextBoxColumn fileDate;
        private DataGridViewTextBoxColumn summary;
        private DataGridViewTextBoxColumn downloadCount;
        private DataGridViewTextBoxColumn gameVersion;
        private DataGridViewCheckBoxColumn islocal;
        private DataGridViewTextBoxColumn fileLength;
        private DataGridViewButtonColumn op;
        private DataGridViewTextBoxColumn fileName;
        private DataGridViewTextBoxColumn displayName;
        private DataGridViewTextBoxColumn downloadUrl;
        private DataGridViewTextBoxColumn iconurl;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddonsDuck));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.grid_addons = new System.Windows.Forms.DataGridView();
            this.toolStripTop = new System.Windows.Forms.ToolStrip();
            this.btn_choicewowPath = new System.Windows.Forms.ToolStripButton();
            this.cbb_gameVersionFlavor = new System.Windows.Forms.ToolStripComboBox();
            this.txt_searchfilter = new System.Windows.Forms.ToolStripTextBox();
            this.statusStripBottom = new System.Windows.Forms.StatusStrip();
            this.txt_wowpath = new System.Windows.Forms.ToolStripStatusLabel();
            this.tls_lable = new System.Windows.Forms.ToolStripStatusLabel();
            this.tls_progressbar = new System.Windows.Forms.ToolStripProgressBar();
            this.treeViewCategory = new System.Windows.Forms.TreeView();
            this.toolStripAddons = new System.Windows.Forms.ToolStrip();
            this.btn_previouspage = new System.Windows.Forms.ToolStripButton();
            this.btn_nextpage = new System.Windows.Forms.ToolStripButton();
            this.btn_reload = new System.Windows.Forms.ToolStripButton();
            this.progressBarWebrequest = new System.Windows.Forms.ProgressBar();
            this.icon = new System.Windows.Forms.DataGridViewImageColumn();
            this.id = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.fileDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.summary = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.downloadCount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.gameVersion = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.islocal = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.fileLength = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.op = new System.Windows.Forms.DataGridViewButtonColumn();
            this.fileName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.displayName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.downloadUrl = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.iconurl = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.grid_addons)).BeginInit();
            this.toolStripTop.SuspendLayout();
            this.statusStripBottom.SuspendLayout();
            this.toolStripAddons.SuspendLayout();
            this.SuspendLayout();
            // 
            // grid_addons
            // 
            this.grid_addons.AllowUserToAddRows = false;
            this.grid_addons.AllowUserToDeleteRows = false;
            this.grid_addons.AllowUserToResizeRows = false;
            this.grid_addons.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.grid_addons.BackgroundColor = System.Drawing.SystemColors.Window;
            this.grid_addons.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grid_addons.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.icon,
            this.id,
            this.name,
            this.fileDate,
            this.summary,
            this.downloadCount,
            this.gameVersion,
            this.islocal,
            this.fileLength,
            this.op,
            this.fileName,
            this.displayName,
            this.downloadUrl,
            this.iconurl});
            this.grid_addons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid_addons.Location = new System.Drawing.Point(309, 87);
            this.grid_addons.MultiSelect = false;
            this.grid_addons.Name = "grid_addons";
            this.grid_addons.ReadOnly = true;
            this.grid_addons.RowHeadersVisible = false;
            this.grid_addons.RowHeadersWidth = 62;
            this.grid_addons.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grid_addons.Size = new System.Drawing.Size(869, 566);
            this.grid_addons.TabIndex = 0;
            this.grid_addons.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grid_addons_CellContentClick);
            // 
            // toolStripTop
            // 
            this.toolStripTop.ImageScalingSize = new System.Drawing.Size(36, 36);
            this.toolStripTop.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btn_choicewowPath,
            this.cbb_gameVersionFlavor,
            this.txt_searchfilter});
            this.toolStripTop.Location = new System.Drawing.Point(0, 0);
            this.toolStripTop.Name = "toolStripTop";
            this.toolStripTop.Size = new System.Drawing.Size(1178, 45);
            this.toolStripTop.TabIndex = 11;
            // 
            // btn_choicewowPath
            // 
            this.btn_choicewowPath.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.btn_choicewowPath.Image = ((System.Drawing.Image)(resources.GetObject("btn_choicewowPath.Image")));
            this.btn_choicewowPath.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btn_choicewowPath.Name = "btn_choicewowPath";
            this.btn_choicewowPath.Size = new System.Drawing.Size(161, 40);
            this.btn_choicewowPath.Text = "设置wow路径";
            this.btn_choicewowPath.Click += new System.EventHandler(this.btn_choicewowPath_Click);
            // 
            // cbb_gameVersionFlavor
            // 
            this.cbb_gameVersionFlavor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbb_gameVersionFlavor.DropDownWidth = 150;
            this.cbb_gameVersionFlavor.Items.AddRange(new object[] {
            "wow_classic",
            "wow_retail"});
            this.cbb_gameVersionFlavor.Name = "cbb_gameVersionFlavor";
            this.cbb_gameVersionFlavor.Size = new System.Drawing.Size(150, 45);
            this.cbb_gameVersionFlavor.SelectedIndexChanged += new System.EventHandler(this.cbb_gameVersionFlavor_SelectedIndexChanged);
            // 
            // txt_searchfilter
            // 
            this.txt_searchfilter.TextBox.MinimumSize = new System.Drawing.Size(200, 0);
            this.txt_searchfilter.BackColor = System.Drawing.SystemColors.Window;
            this.txt_searchfilter.Name = "txt_searchfilter";
            this.txt_searchfilter.Size = new System.Drawing.Size(200, 45);
            this.txt_searchfilter.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_searchfilter_KeyPress);
            // 
            // statusStripBottom
            // 
            this.statusStripBottom.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.statusStripBottom.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.txt_wowpath,
            this.tls_lable,
            this.tls_progressbar});
            this.statusStripBottom.Location = new System.Drawing.Point(0, 653);
            this.statusStripBottom.Name = "statusStripBottom";
            this.statusStripBottom.Size = new System.Drawing.Size(1178, 31);
            this.statusStripBottom.SizingGrip = false;
            this.statusStripBottom.TabIndex = 12;
            this.statusStripBottom.Text = "statusStrip1";
            // 
            // txt_wowpath
            // 
            this.txt_wowpath.Name = "txt_wowpath";
            this.txt_wowpath.Size = new System.Drawing.Size(82, 24);
            this.txt_wowpath.Text = "游戏路径";
            // 
            // tls_lable
            // 
            this.tls_lable.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tls_lable.Name = "tls_lable";
            this.tls_lable.Size = new System.Drawing.Size(1081, 24);
            this.tls_lable.Spring = true;
            // 
            // tls_progressbar
            // 
            this.tls_progressbar.Name = "tls_progressbar";
            this.tls_progressbar.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.tls_progressbar.Size = new System.Drawing.Size(150, 23);
            this.tls_progressbar.Visible = false;
            // 
            // treeViewCategory
            // 
            this.treeViewCategory.Dock = System.Windows.Forms.DockStyle.Left;
            this.treeViewCategory.HideSelection = false;
            this.treeViewCategory.Location = new System.Drawing.Point(0, 45);
            this.treeViewCategory.Name = "treeViewCategory";
            this.treeViewCategory.Size = new System.Drawing.Size(309, 608);
            this.treeViewCategory.TabIndex = 14;
            // 
            // toolStripAddons
            // 
            this.toolStripAddons.ImageScalingSize = new System.Drawing.Size(30, 30);
            this.toolStripAddons.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btn_previouspage,
            this.btn_nextpage,
            this.btn_reload});
            this.toolStripAddons.Location = new System.Drawing.Point(309, 45);
            this.toolStripAddons.Name = "toolStripAddons";
            this.toolStripAddons.Size = new System.Drawing.Size(869, 39);
            this.toolStripAddons.TabIndex = 15;
            this.toolStripAddons.Text = "toolStrip1";
            // 
            // btn_previouspage
            // 
            this.btn_previouspage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btn_previouspage.Image = ((System.Drawing.Image)(resources.GetObject("btn_previouspage.Image")));
            this.btn_previouspage.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btn_previouspage.Name = "btn_previouspage";
            this.btn_previouspage.Size = new System.Drawing.Size(34, 34);
            this.btn_previouspage.Text = "上一页";
            this.btn_previouspage.Click += new System.EventHandler(this.btn_previouspage_Click);
            // 
            // btn_nextpage
            // 
            this.btn_nextpage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btn_nextpage.Image = ((System.Drawing.Image)(resources.GetObject("btn_nextpage.Image")));
            this.btn_nextpage.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btn_nextpage.Name = "btn_nextpage";
            this.btn_nextpage.Size = new System.Drawing.Size(34, 34);
            this.btn_nextpage.Text = "下一页";
            this.btn_nextpage.Click += new System.EventHandler(this.btn_nextpage_Click);
            // 
            // btn_reload
            // 
            this.btn_reload.Image = ((System.Drawing.Image)(resources.GetObject("btn_reload.Image")));
            this.btn_reload.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btn_reload.Name = "btn_reload";
            this.btn_reload.Size = new System.Drawing.Size(80, 34);
            this.btn_reload.Text = "刷新";
            this.btn_reload.Click += new System.EventHandler(this.btn_reload_Click);
            // 
            // progressBarWebrequest
            // 
            this.progressBarWebrequest.Dock = System.Windows.Forms.DockStyle.Top;
            this.progressBarWebrequest.Location = new System.Drawing.Point(309, 84);
            this.progressBarWebrequest.Name = "progressBarWebrequest";
            this.progressBarWebrequest.Size = new System.Drawing.Size(869, 3);
            this.progressBarWebrequest.TabIndex = 16;
            // 
            // icon
            // 
            this.icon.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCellsExceptHeader;
            this.icon.HeaderText = "";
            this.icon.Image = global::AddonsDuck.Properties.Resources.wow;
            this.icon.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
            this.icon.MinimumWidth = 8;
            this.icon.Name = "icon";
            this.icon.ReadOnly = true;
            this.icon.Width = 8;
            // 
            // id
            // 
            this.id.DataPropertyName = "id";
            this.id.HeaderText = "id";
            this.id.MinimumWidth = 8;
            this.id.Name = "id";
            this.id.ReadOnly = true;
            this.id.Visible = false;
            // 
            // name
            // 
            this.name.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.name.DataPropertyName = "name";
            this.name.FillWeight = 20F;
            this.name.HeaderText = "插件";
            this.name.MinimumWidth = 8;
            this.name.Name = "name";
            this.name.ReadOnly = true;
            // 
            // fileDate
            // 
            this.fileDate.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.fileDate.DataPropertyName = "fileDate";
            this.fileDate.FillWeight = 35.14059F;
            this.fileDate.HeaderText = "更新";
            this.fileDate.MinimumWidth = 8;
            this.fileDate.Name = "fileDate";
            this.fileDate.ReadOnly = true;
            this.fileDate.Width = 80;
            // 
            // summary
            // 
            this.summary.DataPropertyName = "summary";
            this.summary.HeaderText = "说明";
            this.summary.MinimumWidth = 8;
            this.summary.Name = "summary";
            this.summary.ReadOnly = true;
            this.summary.Visible = false;
            // 
            // downloadCount
            // 
            this.downloadCount.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.downloadCount.DataPropertyName = "downloadCount";
            this.downloadCount.FillWeight = 41.93327F;
            this.downloadCount.HeaderText = "下载量";
            this.downloadCount.MinimumWidth = 8;
            this.downloadCount.Name = "downloadCount";
            this.downloadCount.ReadOnly = true;
            this.downloadCount.Width = 98;
            // 
            // gameVersion
            // 
            this.gameVersion.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.gameVersion.DataPropertyName = "gameVersion";
            this.gameVersion.FillWeight = 78.01859F;
            this.gameVersion.HeaderText = "游戏版本";
            this.gameVersion.MinimumWidth = 8;
            this.gameVersion.Name = "gameVersion";
            this.gameVersion.ReadOnly = true;
            this.gameVersion.Width = 116;
            // 
            // islocal
            // 
            this.islocal.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.islocal.DataPropertyName = "islocal";
            this.islocal.FalseValue = "0";
            this.islocal.FillWeight = 222.1602F;
            this.islocal.HeaderText = "本地插件";
            this.islocal.MinimumWidth = 8;
            this.islocal.Name = "islocal";
            this.islocal.ReadOnly = true;
            this.islocal.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.islocal.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.islocal.TrueValue = "1";
            this.islocal.Width = 116;
            // 
            // fileLength
            // 
            this.fileLength.DataPropertyName = "fileLength";
            this.fileLength.FillWeight = 61.4649F;
            this.fileLength.HeaderText = "大小";
            this.fileLength.MinimumWidth = 8;
            this.fileLength.Name = "fileLength";
            this.fileLength.ReadOnly = true;
            this.fileLength.Visible = false;
            // 
            // op
            // 
            this.op.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.NullValue = "下载";
            this.op.DefaultCellStyle = dataGridViewCellStyle1;
            this.op.FillWeight = 16.58375F;
            this.op.HeaderText = "操作";
            this.op.MinimumWidth = 8;
            this.op.Name = "op";
            this.op.ReadOnly = true;
            this.op.Text = "";
            this.op.Width = 50;
            // 
            // fileName
            // 
            this.fileName.DataPropertyName = "fileName";
            this.fileName.HeaderText = "fileName";
            this.fileName.MinimumWidth = 8;
            this.fileName.Name = "fileName";
            this.fileName.ReadOnly = true;
            this.fileName.Visible = false;
            // 
            // displayName
            // 
            this.displayName.DataPropertyName = "displayName";
            this.displayName.HeaderText = "displayName";
            this.displayName.MinimumWidth = 8;
            this.displayName.Name = "displayName";
            this.displayName.ReadOnly = true;
            this.displayName.Visible = false;
            // 
            // downloadUrl
            // 
            this.downloadUrl.DataPropertyName = "downloadUrl";
            this.downloadUrl.HeaderText = "downloadUrl";
            this.downloadUrl.MinimumWidth = 8;
            this.downloadUrl.Name = "downloadUrl";
            this.downloadUrl.ReadOnly = true;
            this.downloadUrl.Visible = false;
            // 
            // iconurl
            // 
            this.iconurl.DataPropertyName = "iconurl";
            this.iconurl.HeaderText = "iconurl";
            this.iconurl.MinimumWidth = 8;
            this.iconurl.Name = "iconurl";
            this.iconurl.ReadOnly = true;
            this.iconurl.Visible = false;
            // 
            // AddonsDuck
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1178, 684);
            this.Controls.Add(this.grid_addons);
            this.Controls.Add(this.progressBarWebrequest);
            this.Controls.Add(this.toolStripAddons);
            this.Controls.Add(this.treeViewCategory);
            this.Controls.Add(this.statusStripBottom);
            this.Controls.Add(this.toolStripTop);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "AddonsDuck";
            this.Text = "小鸭子呀";
            this.Load += new System.EventHandler(this.AddonsDuck_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grid_addons)).EndInit();
            this.toolStripTop.ResumeLayout(false);
            this.toolStripTop.PerformLayout();
            this.statusStripBottom.ResumeLayout(false);
            this.statusStripBottom.PerformLayout();
            this.toolStripAddons.ResumeLayout(false);
            this.toolStripAddons.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
