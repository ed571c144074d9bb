namespace CFDIRetencionesPagos.UI.Complementos
{
    partial class dlgPlanesRetiro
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
            this.SistemaFinanc = new System.Windows.Forms.CheckBox();
            this.MontTotAportAnioInmAnterior = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.MontIntRealesDevengAniooInmAnt = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.MontTotExentRetiradoAnioInmAnt = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.MontTotRetiradoAnioInmAntPer = new System.Windows.Forms.TextBox();
            this.HuboRetirosAnioInmAntPer = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.MontTotExedenteAnioInmAnt = new System.Windows.Forms.TextBox();
            this.HuboRetirosAnioInmAnt = new System.Windows.Forms.CheckBox();
            this.label7 = new System.Windows.Forms.Label();
            this.MontTotRetiradoAnioInmAnt = new System.Windows.Forms.TextBox();
            this.btnAceptar = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // SistemaFinanc
            // 
            this.SistemaFinanc.AutoSize = true;
            this.SistemaFinanc.Location = new System.Drawing.Point(12, 12);
            this.SistemaFinanc.Name = "SistemaFinanc";
            this.SistemaFinanc.Size = new System.Drawing.Size(245, 17);
            this.SistemaFinanc.TabIndex = 0;
            this.SistemaFinanc.Text = "Los planes de retiro son del sistema financiero.";
            this.SistemaFinanc.UseVisualStyleBackColor = true;
            // 
            // MontTotAportAnioInmAnterior
            // 
            this.MontTotAportAnioInmAnterior.Location = new System.Drawing.Point(12, 51);
            this.MontTotAportAnioInmAnterior.Name = "MontTotAportAnioInmAnterior";
            this.MontTotAportAnioInmAnterior.Size = new System.Drawing.Size(137, 20);
            this.MontTotAportAnioInmAnterior.TabIndex = 1;
            this.MontTotAportAnioInmAnterior.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.MontTotAportAnioInmAnterior_KeyPress);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 35);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(137, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Aporte del año inm. Anterior";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(152, 35);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(188, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Intereses devengados (Año Inm. Ant.) ";
            // 
            // MontIntRealesDevengAniooInmAnt
            // 
            this.MontIntRealesDevengAniooInmAnt.Location = new System.Drawing.Point(155, 51);
            this.MontIntRealesDevengAniooInmAnt.Name = "MontIntRealesDevengAniooInmAnt";
            this.MontIntRealesDevengAniooInmAnt.Size = new System.Drawing.Size(180, 20);
            this.MontIntRealesDevengAniooInmAnt.TabIndex = 3;
            this.MontIntRealesDevengAniooInmAnt.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.MontTotAportAnioInmAnterior_KeyPress);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(118, 126);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(78, 13);
            this.label3.TabIndex = 9;
            this.label3.Text = "Monto excento";
            // 
            // MontTotExentRetiradoAnioInmAnt
            // 
            this.MontTotExentRetiradoAnioInmAnt.Location = new System.Drawing.Point(118, 142);
            this.MontTotExentRetiradoAnioInmAnt.Name = "MontTotExentRetiradoAnioInmAnt";
            this.MontTotExentRetiradoAnioInmAnt.Size = new System.Drawing.Size(100, 20);
            this.MontTotExentRetiradoAnioInmAnt.TabIndex = 8;
            this.MontTotExentRetiradoAnioInmAnt.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.MontTotAportAnioInmAnterior_KeyPress);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 126);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(75, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "Monto retirado";
            // 
            // MontTotRetiradoAnioInmAntPer
            // 
            this.MontTotRetiradoAnioInmAntPer.Location = new System.Drawing.Point(12, 142);
            this.MontTotRetiradoAnioInmAntPer.Name = "MontTotRetiradoAnioInmAntPer";
            this.MontTotRetiradoAnioInmAntPer.Size = new System.Drawing.Size(100, 20);
            this.MontTotRetiradoAnioInmAntPer.TabIndex = 6;
            this.MontTotRetiradoAnioInmAntPer.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.MontTotAportAnioInmAnterior_KeyPress);
            // 
            // HuboRetirosAnioInmAntPer
            // 
            this.HuboRetirosAnioInmAntPer.Location = new System.Drawing.Point(12, 89);
            this.HuboRetirosAnioInmAntPer.Name = "HuboRetirosAnioInmAntPer";
            this.HuboRetirosAnioInmAntPer.Size = new System.Drawing.Size(312, 30);
            this.HuboRetirosAnioInmAntPer.TabIndex = 5;
            this.HuboRetirosAnioInmAntPer.Text = "Se realizaron retiros de recursos en el año inmediato anterior (antes de cumplir los requisitos de permanencia).";
            this.HuboRetirosAnioInmAntPer.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(224, 126);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(91, 13);
            this.label5.TabIndex = 11;
            this.label5.Text = "Monto Excedente";
            // 
            // MontTotExedenteAnioInmAnt
            // 
            this.MontTotExedenteAnioInmAnt.Location = new System.Drawing.Point(224, 142);
            this.MontTotExedenteAnioInmAnt.Name = "MontTotExedenteAnioInmAnt";
            this.MontTotExedenteAnioInmAnt.Size = new System.Drawing.Size(100, 20);
            this.MontTotExedenteAnioInmAnt.TabIndex = 10;
            this.MontTotExedenteAnioInmAnt.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.MontTotAportAnioInmAnterior_KeyPress);
            // 
            // HuboRetirosAnioInmAnt
            // 
            this.HuboRetirosAnioInmAnt.AutoSize = true;
            this.HuboRetirosAnioInmAnt.Location = new System.Drawing.Point(12, 189);
            this.HuboRetirosAnioInmAnt.Name = "HuboRetirosAnioInmAnt";
            this.HuboRetirosAnioInmAnt.Size = new System.Drawing.Size(260, 17);
            this.HuboRetirosAnioInmAnt.TabIndex = 12;
            this.HuboRetirosAnioInmAnt.Text = "Se realizaron retiros el ejercicio inmediato anterior.";
            this.HuboRetirosAnioInmAnt.UseVisualStyleBackColor = true;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(12, 212);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(75, 13);
            this.label7.TabIndex = 14;
            this.label7.Text = "Monto retirado";
            // 
            // MontTotRetiradoAnioInmAnt
            // 
            this.MontTotRetiradoAnioInmAnt.Location = new System.Drawing.Point(12, 228);
            this.MontTotRetiradoAnioInmAnt.Name = "MontTotRetiradoAnioInmAnt";
            this.MontTotRetiradoAnioInmAnt.Size = new System.Drawing.Size(100, 20);
            this.MontTotRetiradoAnioInmAnt.TabIndex = 15;
            this.MontTotRetiradoAnioInmAnt.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.MontTotAportAnioInmAnterior_KeyPress);
            // 
            // btnAceptar
            // 
            this.btnAceptar.Location = new System.Drawing.Point(243, 238);
            this.btnAceptar.Name = "btnAceptar";
            this.btnAceptar.Size = new System.Drawing.Size(92, 37);
            this.btnAceptar.TabIndex = 16;
            this.btnAceptar.Text = "Aceptar";
            this.btnAceptar.UseVisualStyleBackColor = true;
            this.btnAceptar.Click += new System.EventHandler(this.btnAceptar_Click);
            // 
            // dlgPlanesRetiro
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(347, 287);
            this.ControlBox = false;
            this.Controls.Add(this.btnAceptar);
            this.Controls.Add(this.MontTotRetiradoAnioInmAnt);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.HuboRetirosAnioInmAnt);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.MontTotExedenteAnioInmAnt);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.MontTotExentRetiradoAnioInmAnt);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.MontTotRetiradoAnioInmAntPer);
            this.Controls.Add(this.HuboRetirosAnioInmAntPer);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.MontIntRealesDevengAniooInmAnt);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.MontTotAportAnioInmAnterior);
            this.Controls.Add(this.SistemaFinanc);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "dlgPlanesRetiro";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Planes de retiro (Obligatorio)";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.CheckBox SistemaFinanc;
        private System.Windows.Forms.TextBox MontTotAportAnioInmAnterior;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox MontIntRealesDevengAniooInmAnt;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox MontTotExentRetiradoAnioInmAnt;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox MontTotRetiradoAnioInmAntPer;
        private System.Windows.Forms.CheckBox HuboRetirosAnioInmAntPer;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox MontTotExedenteAnioInmAnt;
        private System.Windows.Forms.CheckBox HuboRetirosAnioInmAnt;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox MontTotRetiradoAnioInmAnt;
        private System.Windows.Forms.Button btnAceptar;
    }
}
