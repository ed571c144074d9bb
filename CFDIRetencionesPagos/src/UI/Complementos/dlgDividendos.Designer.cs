namespace CFDIRetencionesPagos.UI.Complementos
{
    partial class dlgDividendos
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.CveTipDivOUtil = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.MontISRAcredRetMexico = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.MontISRAcredRetExtranjero = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.MontRetExtDivExt = new System.Windows.Forms.TextBox();
            this.TipoSocDistrDiv = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.MontISRAcredNal = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.MontDivAcumNal = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.MontDivAcumExt = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.ProporcionRem = new System.Windows.Forms.TextBox();
            this.aceptar = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // CveTipDivOUtil
            // 
            this.CveTipDivOUtil.DisplayMember = "Tipo";
            this.CveTipDivOUtil.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CveTipDivOUtil.FormattingEnabled = true;
            this.CveTipDivOUtil.Location = new System.Drawing.Point(12, 38);
            this.CveTipDivOUtil.Name = "CveTipDivOUtil";
            this.CveTipDivOUtil.Size = new System.Drawing.Size(201, 21);
            this.CveTipDivOUtil.TabIndex = 0;
            this.CveTipDivOUtil.ValueMember = "Clave";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Location = new System.Drawing.Point(12, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(120, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Dividendo o utilidad";
            // 
            // MontISRAcredRetMexico
            // 
            this.MontISRAcredRetMexico.Location = new System.Drawing.Point(219, 39);
            this.MontISRAcredRetMexico.Name = "MontISRAcredRetMexico";
            this.MontISRAcredRetMexico.Size = new System.Drawing.Size(151, 20);
            this.MontISRAcredRetMexico.TabIndex = 1;
            this.MontISRAcredRetMexico.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.MontISRAcredRetMexico_KeyPress);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Location = new System.Drawing.Point(216, 22);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(127, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Monto ret. en México";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.Black;
            this.label3.Location = new System.Drawing.Point(373, 22);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(157, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Monto ret. en el extranjero";
            // 
            // MontISRAcredRetExtranjero
            // 
            this.MontISRAcredRetExtranjero.Location = new System.Drawing.Point(376, 39);
            this.MontISRAcredRetExtranjero.Name = "MontISRAcredRetExtranjero";
            this.MontISRAcredRetExtranjero.Size = new System.Drawing.Size(151, 20);
            this.MontISRAcredRetExtranjero.TabIndex = 2;
            this.MontISRAcredRetExtranjero.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.MontISRAcredRetMexico_KeyPress);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.Color.Black;
            this.label4.Location = new System.Drawing.Point(166, 80);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(147, 13);
            this.label4.TabIndex = 9;
            this.label4.Text = "Tipo de sociedad distrib.";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(9, 80);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(122, 13);
            this.label5.TabIndex = 8;
            this.label5.Text = "Retencion div. extranjer.";
            // 
            // MontRetExtDivExt
            // 
            this.MontRetExtDivExt.Location = new System.Drawing.Point(12, 97);
            this.MontRetExtDivExt.Name = "MontRetExtDivExt";
            this.MontRetExtDivExt.Size = new System.Drawing.Size(151, 20);
            this.MontRetExtDivExt.TabIndex = 3;
            this.MontRetExtDivExt.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.MontISRAcredRetMexico_KeyPress);
            // 
            // TipoSocDistrDiv
            // 
            this.TipoSocDistrDiv.DisplayMember = "Tipo";
            this.TipoSocDistrDiv.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.TipoSocDistrDiv.FormattingEnabled = true;
            this.TipoSocDistrDiv.Location = new System.Drawing.Point(169, 96);
            this.TipoSocDistrDiv.Name = "TipoSocDistrDiv";
            this.TipoSocDistrDiv.Size = new System.Drawing.Size(201, 21);
            this.TipoSocDistrDiv.TabIndex = 4;
            this.TipoSocDistrDiv.ValueMember = "Tipo";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(373, 81);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(111, 13);
            this.label6.TabIndex = 12;
            this.label6.Text = "ISR Acred. en México";
            // 
            // MontISRAcredNal
            // 
            this.MontISRAcredNal.Location = new System.Drawing.Point(376, 97);
            this.MontISRAcredNal.Name = "MontISRAcredNal";
            this.MontISRAcredNal.Size = new System.Drawing.Size(151, 20);
            this.MontISRAcredNal.TabIndex = 5;
            this.MontISRAcredNal.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.MontISRAcredRetMexico_KeyPress);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(9, 138);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(131, 13);
            this.label7.TabIndex = 14;
            this.label7.Text = "Monto div. acum Nacional";
            // 
            // MontDivAcumNal
            // 
            this.MontDivAcumNal.Location = new System.Drawing.Point(12, 154);
            this.MontDivAcumNal.Name = "MontDivAcumNal";
            this.MontDivAcumNal.Size = new System.Drawing.Size(167, 20);
            this.MontDivAcumNal.TabIndex = 6;
            this.MontDivAcumNal.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.MontISRAcredRetMexico_KeyPress);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.Location = new System.Drawing.Point(182, 138);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(124, 13);
            this.label8.TabIndex = 16;
            this.label8.Text = "Monto div. acum Extranj.";
            // 
            // MontDivAcumExt
            // 
            this.MontDivAcumExt.Location = new System.Drawing.Point(185, 154);
            this.MontDivAcumExt.Name = "MontDivAcumExt";
            this.MontDivAcumExt.Size = new System.Drawing.Size(167, 20);
            this.MontDivAcumExt.TabIndex = 7;
            this.MontDivAcumExt.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.MontISRAcredRetMexico_KeyPress);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.Location = new System.Drawing.Point(355, 138);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(111, 13);
            this.label9.TabIndex = 18;
            this.label9.Text = "Proporcion remanente";
            // 
            // ProporcionRem
            // 
            this.ProporcionRem.Location = new System.Drawing.Point(358, 154);
            this.ProporcionRem.Name = "ProporcionRem";
            this.ProporcionRem.Size = new System.Drawing.Size(167, 20);
            this.ProporcionRem.TabIndex = 8;
            this.ProporcionRem.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.MontISRAcredRetMexico_KeyPress);
            // 
            // aceptar
            // 
            this.aceptar.Location = new System.Drawing.Point(408, 186);
            this.aceptar.Name = "aceptar";
            this.aceptar.Size = new System.Drawing.Size(117, 47);
            this.aceptar.TabIndex = 9;
            this.aceptar.Text = "&Aceptar";
            this.aceptar.UseVisualStyleBackColor = true;
            this.aceptar.Click += new System.EventHandler(this.aceptar_Click);
            // 
            // dlgDividendos
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(539, 243);
            this.ControlBox = false;
            this.Controls.Add(this.aceptar);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.ProporcionRem);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.MontDivAcumExt);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.MontDivAcumNal);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.MontISRAcredNal);
            this.Controls.Add(this.TipoSocDistrDiv);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.MontRetExtDivExt);
            this.Controls.Add(this.MontISRAcredRetExtranjero);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.MontISRAcredRetMexico);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.CveTipDivOUtil);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "dlgDividendos";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Dividendos (Obligatorio)";
            this.Load += new System.EventHandler(this.dlgDividendos_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ComboBox CveTipDivOUtil;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox MontISRAcredRetMexico;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox MontISRAcredRetExtranjero;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox MontRetExtDivExt;
        private System.Windows.Forms.ComboBox TipoSocDistrDiv;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox MontISRAcredNal;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox MontDivAcumNal;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox MontDivAcumExt;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox ProporcionRem;
        private System.Windows.Forms.Button aceptar;
    }
}
