namespace CFDIRetencionesPagos.UI.Complementos
{
    partial class dlgSectorFinanciero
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
            this.label1 = new System.Windows.Forms.Label();
            this.IdFideicom = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.NomFideicom = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.DescripFideicom = new System.Windows.Forms.TextBox();
            this.btnAceptar = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(12, 22);
            this.label1.Name = "label1";
            this.label1.Text = "Identificador del fideicomiso";
            // 
            // IdFideicom
            // 
            this.IdFideicom.Location = new System.Drawing.Point(12, 38);
            this.IdFideicom.MaxLength = 20;
            this.IdFideicom.Name = "IdFideicom";
            this.IdFideicom.Size = new System.Drawing.Size(161, 20);
            this.IdFideicom.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 68);
            this.label2.Name = "label2";
            this.label2.Text = "Nombre del fideicomiso";
            // 
            // NomFideicom
            // 
            this.NomFideicom.Location = new System.Drawing.Point(12, 84);
            this.NomFideicom.MaxLength = 100;
            this.NomFideicom.Name = "NomFideicom";
            this.NomFideicom.Size = new System.Drawing.Size(328, 20);
            this.NomFideicom.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(12, 114);
            this.label3.Name = "label3";
            this.label3.Text = "Objeto o fin del fideicomiso";
            // 
            // DescripFideicom
            // 
            this.DescripFideicom.Location = new System.Drawing.Point(12, 130);
            this.DescripFideicom.MaxLength = 300;
            this.DescripFideicom.Multiline = true;
            this.DescripFideicom.Name = "DescripFideicom";
            this.DescripFideicom.Size = new System.Drawing.Size(328, 60);
            this.DescripFideicom.TabIndex = 2;
            // 
            // btnAceptar
            // 
            this.btnAceptar.Location = new System.Drawing.Point(237, 205);
            this.btnAceptar.Name = "btnAceptar";
            this.btnAceptar.Size = new System.Drawing.Size(103, 43);
            this.btnAceptar.TabIndex = 3;
            this.btnAceptar.Text = "Aceptar";
            this.btnAceptar.UseVisualStyleBackColor = true;
            this.btnAceptar.Click += new System.EventHandler(this.btnAceptar_Click);
            // 
            // dlgSectorFinanciero
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(352, 260);
            this.ControlBox = false;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.IdFideicom);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.NomFideicom);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.DescripFideicom);
            this.Controls.Add(this.btnAceptar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "dlgSectorFinanciero";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Sector financiero (Obligatorio)";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox IdFideicom;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox NomFideicom;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox DescripFideicom;
        private System.Windows.Forms.Button btnAceptar;
    }
}
