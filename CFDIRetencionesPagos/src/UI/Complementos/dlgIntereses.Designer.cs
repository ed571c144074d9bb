namespace CFDIRetencionesPagos.UI.Complementos
{
    partial class dlgIntereses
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
            this.SistFinanciero = new System.Windows.Forms.CheckBox();
            this.RetiroAORESRetInt = new System.Windows.Forms.CheckBox();
            this.OperFinancDerivad = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.MontIntNominal = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.MontIntReal = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.Perdida = new System.Windows.Forms.TextBox();
            this.btnAceptar = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // SistFinanciero
            // 
            this.SistFinanciero.AutoSize = true;
            this.SistFinanciero.Location = new System.Drawing.Point(12, 12);
            this.SistFinanciero.Name = "SistFinanciero";
            this.SistFinanciero.TabIndex = 0;
            this.SistFinanciero.Text = "Los intereses provienen del sistema financiero.";
            // 
            // RetiroAORESRetInt
            // 
            this.RetiroAORESRetInt.AutoSize = true;
            this.RetiroAORESRetInt.Location = new System.Drawing.Point(12, 35);
            this.RetiroAORESRetInt.Name = "RetiroAORESRetInt";
            this.RetiroAORESRetInt.TabIndex = 1;
            this.RetiroAORESRetInt.Text = "Los intereses fueron retirados en el periodo o ejercicio.";
            // 
            // OperFinancDerivad
            // 
            this.OperFinancDerivad.AutoSize = true;
            this.OperFinancDerivad.Location = new System.Drawing.Point(12, 58);
            this.OperFinancDerivad.Name = "OperFinancDerivad";
            this.OperFinancDerivad.TabIndex = 2;
            this.OperFinancDerivad.Text = "Los intereses corresponden a operaciones financieras derivadas.";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(12, 90);
            this.label1.Name = "label1";
            this.label1.Text = "Interés nominal";
            // 
            // MontIntNominal
            // 
            this.MontIntNominal.Location = new System.Drawing.Point(12, 106);
            this.MontIntNominal.Name = "MontIntNominal";
            this.MontIntNominal.Size = new System.Drawing.Size(120, 20);
            this.MontIntNominal.TabIndex = 3;
            this.MontIntNominal.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.MontIntNominal_KeyPress);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(138, 90);
            this.label2.Name = "label2";
            this.label2.Text = "Interés real";
            // 
            // MontIntReal
            // 
            this.MontIntReal.Location = new System.Drawing.Point(138, 106);
            this.MontIntReal.Name = "MontIntReal";
            this.MontIntReal.Size = new System.Drawing.Size(120, 20);
            this.MontIntReal.TabIndex = 4;
            this.MontIntReal.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.MontIntNominal_KeyPress);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(264, 90);
            this.label3.Name = "label3";
            this.label3.Text = "Pérdida";
            // 
            // Perdida
            // 
            this.Perdida.Location = new System.Drawing.Point(264, 106);
            this.Perdida.Name = "Perdida";
            this.Perdida.Size = new System.Drawing.Size(120, 20);
            this.Perdida.TabIndex = 5;
            this.Perdida.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.MontIntNominal_KeyPress);
            // 
            // btnAceptar
            // 
            this.btnAceptar.Location = new System.Drawing.Point(281, 145);
            this.btnAceptar.Name = "btnAceptar";
            this.btnAceptar.Size = new System.Drawing.Size(103, 43);
            this.btnAceptar.TabIndex = 6;
            this.btnAceptar.Text = "Aceptar";
            this.btnAceptar.UseVisualStyleBackColor = true;
            this.btnAceptar.Click += new System.EventHandler(this.btnAceptar_Click);
            // 
            // dlgIntereses
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(396, 200);
            this.ControlBox = false;
            this.Controls.Add(this.SistFinanciero);
            this.Controls.Add(this.RetiroAORESRetInt);
            this.Controls.Add(this.OperFinancDerivad);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.MontIntNominal);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.MontIntReal);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.Perdida);
            this.Controls.Add(this.btnAceptar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "dlgIntereses";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Intereses (Obligatorio)";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.CheckBox SistFinanciero;
        private System.Windows.Forms.CheckBox RetiroAORESRetInt;
        private System.Windows.Forms.CheckBox OperFinancDerivad;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox MontIntNominal;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox MontIntReal;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox Perdida;
        private System.Windows.Forms.Button btnAceptar;
    }
}
