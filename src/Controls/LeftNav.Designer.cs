namespace FSLib.Windows.Controls {
    partial class LeftNav {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.nav = new FSLib.Windows.Components.VerticalNavigation();
            this.SuspendLayout();
            // 
            // nav
            // 
            this.nav.AttachedControl = this;
            this.nav.BoxSpacing = 2;
            this.nav.CurrentBoxColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(230)))), ((int)(((byte)(248)))));
            this.nav.CurrentStep = null;
            this.nav.CurrentStepIndex = 0;
            this.nav.CurrentTextColor = System.Drawing.Color.White;
            this.nav.CurrentTextFont = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.nav.HorizonSpacing = 10;
            this.nav.LinkBoxColor = System.Drawing.Color.FromArgb(((int)(((byte)(125)))), ((int)(((byte)(143)))), ((int)(((byte)(226)))));
            this.nav.LinkBoxSize = 5;
            this.nav.PostedBoxColor = System.Drawing.Color.FromArgb(((int)(((byte)(163)))), ((int)(((byte)(176)))), ((int)(((byte)(234)))));
            this.nav.PostedTextColor = System.Drawing.Color.White;
            this.nav.ScheduleTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            this.nav.StartLocation = new System.Drawing.Point(25, 30);
            this.nav.TextFont = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            // 
            // LeftNav
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::FSLib.Windows.Properties.Resources.updatebg;
            this.DoubleBuffered = true;
            this.Name = "LeftNav";
            this.Size = new System.Drawing.Size(142, 302);
            this.ResumeLayout(false);
        }

        private FSLib.Windows.Components.VerticalNavigation nav;
    }
}
