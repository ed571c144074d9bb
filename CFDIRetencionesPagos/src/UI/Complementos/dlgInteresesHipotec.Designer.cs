namespace CFDIRetencionesPagos.UI.Complementos
{
    partial class dlgInteresesHipotec
    {
        /// <summary>
        /// Variable del diseñador requerida.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Limpiar los recursos que se estén usando.
        /// </summary>
        /// <param name="disposing">true si los recursos administrados se deben eliminar; false en caso contrario.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Código generado por el Diseñador de Windows Forms

        /// <summary>
        /// Método necesario para admitir el Diseñador. No se puede modificar
        /// el contenido de este método con el editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            this.CreditoDeInstFinanc = new System.Windows.Forms.CheckBox();
            this.SaldoInsoluto = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.PropDeducDelCredit = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.MontTotIntNominalesDev = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.MontTotIntNominalesDevYPag = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.MontTotIntRealPagDeduc = new System.Windows.Forms.TextBox();
            this.NumContrato = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.btnAceptar = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // CreditoDeInstFinanc
            // 
            this.CreditoDeInstFinanc.AutoSize = true;
            this.CreditoDeInstFinanc.Location = new System.Drawing.Point(12, 31);
            this.CreditoDeInstFinanc.Name = "CreditoDeInstFinanc";
            this.CreditoDeInstFinanc.Size = new System.Drawing.Size(224, 17);
            this.CreditoDeInstFinanc.TabIndex = 0;
            this.CreditoDeInstFinanc.Text = "Credito otorgado por institución financiera.";
            this.CreditoDeInstFinanc.UseVisualStyleBackColor = true;
            // 
            // SaldoInsoluto
            // 
            this.SaldoInsoluto.Location = new System.Drawing.Point(12, 77);
            this.SaldoInsoluto.Name = "SaldoInsoluto";
            this.SaldoInsoluto.Size = new System.Drawing.Size(132, 20);
            this.SaldoInsoluto.TabIndex = 1;
            this.SaldoInsoluto.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SaldoInsoluto_KeyPress);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(12, 61);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(91, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Saldo insoluto.";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(150, 61);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(107, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Proporción deducible";
            // 
            // PropDeducDelCredit
            // 
            this.PropDeducDelCredit.Location = new System.Drawing.Point(150, 77);
            this.PropDeducDelCredit.Name = "PropDeducDelCredit";
            this.PropDeducDelCredit.Size = new System.Drawing.Size(132, 20);
            this.PropDeducDelCredit.TabIndex = 3;
            this.PropDeducDelCredit.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SaldoInsoluto_KeyPress);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(288, 61);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(126, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "Monto tot. de Int. Deveg.";
            // 
            // MontTotIntNominalesDev
            // 
            this.MontTotIntNominalesDev.Location = new System.Drawing.Point(288, 77);
            this.MontTotIntNominalesDev.Name = "MontTotIntNominalesDev";
            this.MontTotIntNominalesDev.Size = new System.Drawing.Size(132, 20);
            this.MontTotIntNominalesDev.TabIndex = 5;
            this.MontTotIntNominalesDev.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SaldoInsoluto_KeyPress);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(12, 110);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(168, 13);
            this.label4.TabIndex = 8;
            this.label4.Text = "Monto Tot. de Int. Deveng Y Pag.";
            // 
            // MontTotIntNominalesDevYPag
            // 
            this.MontTotIntNominalesDevYPag.Location = new System.Drawing.Point(12, 126);
            this.MontTotIntNominalesDevYPag.Name = "MontTotIntNominalesDevYPag";
            this.MontTotIntNominalesDevYPag.Size = new System.Drawing.Size(168, 20);
            this.MontTotIntNominalesDevYPag.TabIndex = 7;
            this.MontTotIntNominalesDevYPag.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SaldoInsoluto_KeyPress);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(186, 110);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(198, 13);
            this.label5.TabIndex = 10;
            this.label5.Text = "Monto Tot. de Int. Real Pag. Deducibles";
            // 
            // MontTotIntRealPagDeduc
            // 
            this.MontTotIntRealPagDeduc.Location = new System.Drawing.Point(189, 126);
            this.MontTotIntRealPagDeduc.Name = "MontTotIntRealPagDeduc";
            this.MontTotIntRealPagDeduc.Size = new System.Drawing.Size(195, 20);
            this.MontTotIntRealPagDeduc.TabIndex = 9;
            this.MontTotIntRealPagDeduc.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SaldoInsoluto_KeyPress);
            // 
            // NumContrato
            // 
            this.NumContrato.Location = new System.Drawing.Point(12, 175);
            this.NumContrato.Name = "NumContrato";
            this.NumContrato.Size = new System.Drawing.Size(408, 20);
            this.NumContrato.TabIndex = 11;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(12, 159);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(101, 13);
            this.label7.TabIndex = 12;
            this.label7.Text = "Número de contrato";
            // 
            // btnAceptar
            // 
            this.btnAceptar.Location = new System.Drawing.Point(324, 221);
            this.btnAceptar.Name = "btnAceptar";
            this.btnAceptar.Size = new System.Drawing.Size(97, 46);
            this.btnAceptar.TabIndex = 13;
            this.btnAceptar.Text = "Aceptar";
            this.btnAceptar.UseVisualStyleBackColor = true;
            this.btnAceptar.Click += new System.EventHandler(this.btnAceptar_Click);
            // 
            // dlgInteresesHipotec
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(433, 279);
            this.ControlBox = false;
            this.Controls.Add(this.btnAceptar);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.NumContrato);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.MontTotIntRealPagDeduc);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.MontTotIntNominalesDevYPag);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.MontTotIntNominalesDev);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.PropDeducDelCredit);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.SaldoInsoluto);
            this.Controls.Add(this.CreditoDeInstFinanc);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "dlgInteresesHipotec";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Intereses hipotecarios (Obligatorio)";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox CreditoDeInstFinanc;
        private System.Windows.Forms.TextBox SaldoInsoluto;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox PropDeducDelCredit;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox MontTotIntNominalesDev;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox MontTotIntNominalesDevYPag;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox MontTotIntRealPagDeduc;
        private System.Windows.Forms.TextBox NumContrato;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button btnAceptar;
    }
}
