namespace FSLib.Windows.Controls
{
    partial class ObjectCollectionEditor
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
            this.components = new System.ComponentModel.Container();
            FSLib.Windows.Components.CueInfo cueInfo1 = new FSLib.Windows.Components.CueInfo(true);
            this.lst = new System.Windows.Forms.ListBox();
            this.txtValue = new System.Windows.Forms.TextBox();
            this.btnDelete = new FSLib.Windows.Controls.ButtonExtend();
            this.cueProvider1 = new FSLib.Windows.Components.CueProvider();
            this.btnAdd = new FSLib.Windows.Controls.ButtonExtend();
            this.btnDown = new FSLib.Windows.Controls.ButtonExtend();
            this.btnUp = new FSLib.Windows.Controls.ButtonExtend();
            this.btnEnter = new FSLib.Windows.Controls.ButtonExtend();
            this.btnEdit = new FSLib.Windows.Controls.ButtonExtend();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // lst
            // 
            this.lst.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cueProvider1.SetCue(this.lst, null);
            this.lst.FormattingEnabled = true;
            this.lst.ItemHeight = 12;
            this.lst.Location = new System.Drawing.Point(3, 3);
            this.lst.Name = "lst";
            this.lst.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lst.Size = new System.Drawing.Size(406, 196);
            this.lst.TabIndex = 0;
            // 
            // txtValue
            // 
            this.txtValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            cueInfo1.Text = "输入内容添加到列表中...";
            this.cueProvider1.SetCue(this.txtValue, cueInfo1);
            this.txtValue.Location = new System.Drawing.Point(3, 203);
            this.txtValue.Name = "txtValue";
            this.txtValue.Size = new System.Drawing.Size(174, 21);
            this.txtValue.TabIndex = 1;
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDelete.ButtonImage = FSLib.Windows.Controls.ImageType.RemoveRed;
            this.btnDelete.Image = null;
            this.btnDelete.Location = new System.Drawing.Point(380, 200);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.ShowShield = false;
            this.btnDelete.Size = new System.Drawing.Size(30, 25);
            this.btnDelete.TabIndex = 2;
            this.btnDelete.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolTip1.SetToolTip(this.btnDelete, "删除");
            this.btnDelete.UseVisualStyleBackColor = true;
            // 
            // btnAdd
            // 
            this.btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAdd.ButtonImage = FSLib.Windows.Controls.ImageType.AddBlue;
            this.btnAdd.Image = null;
            this.btnAdd.Location = new System.Drawing.Point(349, 200);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.ShowShield = false;
            this.btnAdd.Size = new System.Drawing.Size(30, 25);
            this.btnAdd.TabIndex = 2;
            this.btnAdd.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolTip1.SetToolTip(this.btnAdd, "添加");
            this.btnAdd.UseVisualStyleBackColor = true;
            // 
            // btnDown
            // 
            this.btnDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDown.ButtonImage = FSLib.Windows.Controls.ImageType.DTriangleDown;
            this.btnDown.Image = null;
            this.btnDown.Location = new System.Drawing.Point(318, 200);
            this.btnDown.Name = "btnDown";
            this.btnDown.ShowShield = false;
            this.btnDown.Size = new System.Drawing.Size(30, 25);
            this.btnDown.TabIndex = 2;
            this.btnDown.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolTip1.SetToolTip(this.btnDown, "向下移动");
            this.btnDown.UseVisualStyleBackColor = true;
            // 
            // btnUp
            // 
            this.btnUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUp.ButtonImage = FSLib.Windows.Controls.ImageType.DTriangleUp;
            this.btnUp.Image = null;
            this.btnUp.Location = new System.Drawing.Point(287, 200);
            this.btnUp.Name = "btnUp";
            this.btnUp.ShowShield = false;
            this.btnUp.Size = new System.Drawing.Size(30, 25);
            this.btnUp.TabIndex = 2;
            this.btnUp.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolTip1.SetToolTip(this.btnUp, "向上移动");
            this.btnUp.UseVisualStyleBackColor = true;
            // 
            // btnEnter
            // 
            this.btnEnter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnEnter.ButtonImage = FSLib.Windows.Controls.ImageType.AddRed;
            this.btnEnter.Image = null;
            this.btnEnter.Location = new System.Drawing.Point(183, 200);
            this.btnEnter.Name = "btnEnter";
            this.btnEnter.ShowShield = false;
            this.btnEnter.Size = new System.Drawing.Size(30, 25);
            this.btnEnter.TabIndex = 2;
            this.btnEnter.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolTip1.SetToolTip(this.btnEnter, "将输入的内容添加到列表中");
            this.btnEnter.UseVisualStyleBackColor = true;
            // 
            // btnEdit
            // 
            this.btnEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEdit.ButtonImage = FSLib.Windows.Controls.ImageType.DPencil;
            this.btnEdit.Image = null;
            this.btnEdit.Location = new System.Drawing.Point(251, 200);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.ShowShield = false;
            this.btnEdit.Size = new System.Drawing.Size(30, 25);
            this.btnEdit.TabIndex = 2;
            this.btnEdit.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolTip1.SetToolTip(this.btnEdit, "编辑选中的第一项");
            this.btnEdit.UseVisualStyleBackColor = true;
            // 
            // ObjectCollectionEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnEnter);
            this.Controls.Add(this.btnEdit);
            this.Controls.Add(this.btnUp);
            this.Controls.Add(this.btnDown);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.txtValue);
            this.Controls.Add(this.lst);
            this.Name = "ObjectCollectionEditor";
            this.Size = new System.Drawing.Size(412, 225);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ListBox lst;
        private FSLib.Windows.Components.CueProvider cueProvider1;
        private System.Windows.Forms.TextBox txtValue;
        private ButtonExtend btnDelete;
        private ButtonExtend btnAdd;
        private ButtonExtend btnDown;
        private ButtonExtend btnUp;
        private ButtonExtend btnEnter;
        private ButtonExtend btnEdit;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
