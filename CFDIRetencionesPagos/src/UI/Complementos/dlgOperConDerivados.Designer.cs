namespace CFDIRetencionesPagos.UI.Complementos
{
    partial class dlgOperConDerivados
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
            this.MontGanAcum = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.MontPerdDed = new System.Windows.Forms.TextBox();
            this.btnAceptar = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(12, 22);
            this.label1.Name = "label1";
            this.label1.Text = "Ganancia acumulable";
            // 
            // MontGanAcum
            // 
            this.MontGanAcum.Location = new System.Drawing.Point(12, 38);
            this.MontGanAcum.Name = "MontGanAcum";
            this.MontGanAcum.Size = new System.Drawing.Size(161, 20);
            this.MontGanAcum.TabIndex = 0;
            this.MontGanAcum.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.MontGanAcum_KeyPress);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(179, 22);
            this.label2.Name = "label2";
            this.label2.Text = "Pérdida deducible";
            // 
            // MontPerdDed
            // 
            this.MontPerdDed.Location = new System.Drawing.Point(179, 38);
            this.MontPerdDed.Name = "MontPerdDed";
            this.MontPerdDed.Size = new System.Drawing.Size(161, 20);
            this.MontPerdDed.TabIndex = 1;
            this.MontPerdDed.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.MontGanAcum_KeyPress);
            // 
            // btnAceptar
            // 
            this.btnAceptar.Location = new System.Drawing.Point(237, 80);
            this.btnAceptar.Name = "btnAceptar";
            this.btnAceptar.Size = new System.Drawing.Size(103, 43);
            this.btnAceptar.TabIndex = 2;
            this.btnAceptar.Text = "Aceptar";
            this.btnAceptar.UseVisualStyleBackColor = true;
            this.btnAceptar.Click += new System.EventHandler(this.btnAceptar_Click);
            // 
            // dlgOperConDerivados
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(352, 135);
            this.ControlBox = false;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.MontGanAcum);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.MontPerdDed);
            this.Controls.Add(this.btnAceptar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "dlgOperConDerivados";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Operaciones con derivados (Obligatorio)";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox MontGanAcum;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox MontPerdDed;
        private System.Windows.Forms.Button btnAceptar;
    }
}
