namespace CFDIRetencionesPagos.UI.Complementos
{
    partial class dlgPremios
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
            this.EntidadFederativa = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.MontTotPago = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.MontTotPagoGrav = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.MontTotPagoExent = new System.Windows.Forms.TextBox();
            this.btnAceptar = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // EntidadFederativa
            // 
            this.EntidadFederativa.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.EntidadFederativa.FormattingEnabled = true;
            this.EntidadFederativa.Location = new System.Drawing.Point(12, 39);
            this.EntidadFederativa.Name = "EntidadFederativa";
            this.EntidadFederativa.Size = new System.Drawing.Size(208, 21);
            this.EntidadFederativa.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(12, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(111, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Entidad federativa";
            // 
            // MontTotPago
            // 
            this.MontTotPago.Location = new System.Drawing.Point(12, 95);
            this.MontTotPago.Name = "MontTotPago";
            this.MontTotPago.Size = new System.Drawing.Size(138, 20);
            this.MontTotPago.TabIndex = 2;
            this.MontTotPago.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.MontTotPago_KeyPress);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 79);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(138, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Importe del pago por premio";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(156, 79);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(131, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Importe gravado del pago.";
            // 
            // MontTotPagoGrav
            // 
            this.MontTotPagoGrav.Location = new System.Drawing.Point(156, 95);
            this.MontTotPagoGrav.Name = "MontTotPagoGrav";
            this.MontTotPagoGrav.Size = new System.Drawing.Size(138, 20);
            this.MontTotPagoGrav.TabIndex = 4;
            this.MontTotPagoGrav.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.MontTotPago_KeyPress);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 129);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(130, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "Importe excento del pago.";
            // 
            // MontTotPagoExent
            // 
            this.MontTotPagoExent.Location = new System.Drawing.Point(12, 145);
            this.MontTotPagoExent.Name = "MontTotPagoExent";
            this.MontTotPagoExent.Size = new System.Drawing.Size(138, 20);
            this.MontTotPagoExent.TabIndex = 6;
            this.MontTotPagoExent.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.MontTotPago_KeyPress);
            // 
            // btnAceptar
            // 
            this.btnAceptar.Location = new System.Drawing.Point(210, 135);
            this.btnAceptar.Name = "btnAceptar";
            this.btnAceptar.Size = new System.Drawing.Size(84, 39);
            this.btnAceptar.TabIndex = 8;
            this.btnAceptar.Text = "Aceptar";
            this.btnAceptar.UseVisualStyleBackColor = true;
            this.btnAceptar.Click += new System.EventHandler(this.btnAceptar_Click);
            // 
            // dlgPremios
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(308, 196);
            this.ControlBox = false;
            this.Controls.Add(this.btnAceptar);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.MontTotPagoExent);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.MontTotPagoGrav);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.MontTotPago);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.EntidadFederativa);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "dlgPremios";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Premios (Obligatorio)";
            this.Load += new System.EventHandler(this.dlgPremios_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ComboBox EntidadFederativa;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox MontTotPago;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox MontTotPagoGrav;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox MontTotPagoExent;
        private System.Windows.Forms.Button btnAceptar;
    }
}
