namespace collage
{
    partial class LoadingForm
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
            this.gbBorder = new System.Windows.Forms.GroupBox();
            this.rbSimple = new System.Windows.Forms.RadioButton();
            this.rbPolaroid = new System.Windows.Forms.RadioButton();
            this.rbWhite = new System.Windows.Forms.RadioButton();
            this.rbTorn = new System.Windows.Forms.RadioButton();
            this.gbDecorations = new System.Windows.Forms.GroupBox();
            this.cbShadow = new System.Windows.Forms.CheckBox();
            this.cbReflection = new System.Windows.Forms.CheckBox();
            this.bOk = new System.Windows.Forms.Button();
            this.bCancel = new System.Windows.Forms.Button();
            this.gbBorder.SuspendLayout();
            this.gbDecorations.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbBorder
            // 
            this.gbBorder.Controls.Add(this.rbSimple);
            this.gbBorder.Controls.Add(this.rbPolaroid);
            this.gbBorder.Controls.Add(this.rbWhite);
            this.gbBorder.Controls.Add(this.rbTorn);
            this.gbBorder.Location = new System.Drawing.Point(12, 12);
            this.gbBorder.Name = "gbBorder";
            this.gbBorder.Size = new System.Drawing.Size(156, 118);
            this.gbBorder.TabIndex = 0;
            this.gbBorder.TabStop = false;
            this.gbBorder.Text = "Border";
            // 
            // rbSimple
            // 
            this.rbSimple.Location = new System.Drawing.Point(9, 19);
            this.rbSimple.Name = "rbSimple";
            this.rbSimple.Size = new System.Drawing.Size(140, 22);
            this.rbSimple.TabIndex = 0;
            // 
            // rbPolaroid
            // 
            this.rbPolaroid.Checked = true;
            this.rbPolaroid.Location = new System.Drawing.Point(9, 42);
            this.rbPolaroid.Name = "rbPolaroid";
            this.rbPolaroid.Size = new System.Drawing.Size(140, 22);
            this.rbPolaroid.TabIndex = 1;
            this.rbPolaroid.TabStop = true;
            // 
            // rbWhite
            // 
            this.rbWhite.Location = new System.Drawing.Point(9, 65);
            this.rbWhite.Name = "rbWhite";
            this.rbWhite.Size = new System.Drawing.Size(140, 22);
            this.rbWhite.TabIndex = 2;
            // 
            // rbTorn
            // 
            this.rbTorn.Location = new System.Drawing.Point(9, 88);
            this.rbTorn.Name = "rbTorn";
            this.rbTorn.Size = new System.Drawing.Size(140, 22);
            this.rbTorn.TabIndex = 3;
            // 
            // gbDecorations
            // 
            this.gbDecorations.Controls.Add(this.cbShadow);
            this.gbDecorations.Controls.Add(this.cbReflection);
            this.gbDecorations.Location = new System.Drawing.Point(12, 136);
            this.gbDecorations.Name = "gbDecorations";
            this.gbDecorations.Size = new System.Drawing.Size(156, 72);
            this.gbDecorations.TabIndex = 1;
            this.gbDecorations.TabStop = false;
            this.gbDecorations.Text = "Decorations";
            // 
            // cbShadow
            // 
            this.cbShadow.Checked = true;
            this.cbShadow.Location = new System.Drawing.Point(9, 19);
            this.cbShadow.Name = "cbShadow";
            this.cbShadow.Size = new System.Drawing.Size(140, 22);
            this.cbShadow.TabIndex = 0;
            this.cbShadow.Text = "Shadow";
            // 
            // cbReflection
            // 
            this.cbReflection.Location = new System.Drawing.Point(9, 42);
            this.cbReflection.Name = "cbReflection";
            this.cbReflection.Size = new System.Drawing.Size(140, 22);
            this.cbReflection.TabIndex = 1;
            this.cbReflection.Text = "Reflection";
            // 
            // bOk
            // 
            this.bOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bOk.Location = new System.Drawing.Point(93, 214);
            this.bOk.Name = "bOk";
            this.bOk.Size = new System.Drawing.Size(75, 23);
            this.bOk.TabIndex = 2;
            this.bOk.Text = "Ok";
            this.bOk.UseVisualStyleBackColor = true;
            // 
            // bCancel
            // 
            this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bCancel.Location = new System.Drawing.Point(12, 214);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new System.Drawing.Size(75, 23);
            this.bCancel.TabIndex = 3;
            this.bCancel.Text = "Cancel";
            this.bCancel.UseVisualStyleBackColor = true;
            // 
            // LoadingForm
            // 
            this.AcceptButton = this.bOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bCancel;
            this.ClientSize = new System.Drawing.Size(179, 245);
            this.Controls.Add(this.bCancel);
            this.Controls.Add(this.bOk);
            this.Controls.Add(this.gbDecorations);
            this.Controls.Add(this.gbBorder);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LoadingForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Collage Plus";
            this.gbBorder.ResumeLayout(false);
            this.gbDecorations.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox gbBorder;
        private System.Windows.Forms.RadioButton rbSimple;
        private System.Windows.Forms.RadioButton rbPolaroid;
        private System.Windows.Forms.RadioButton rbWhite;
        private System.Windows.Forms.RadioButton rbTorn;
        private System.Windows.Forms.GroupBox gbDecorations;
        private System.Windows.Forms.CheckBox cbShadow;
        private System.Windows.Forms.CheckBox cbReflection;
        private System.Windows.Forms.Button bOk;
        private System.Windows.Forms.Button bCancel;
    }
}
