namespace CFDIRetencionesPagos.UI.Complementos
{
    partial class dlgEnajenacionAcciones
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
            this.btnAceptar = new System.Windows.Forms.Button();
            this.ContratoIntermediacion = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.Ganancia = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.Perdida = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // btnAceptar
            // 
            this.btnAceptar.Location = new System.Drawing.Point(237, 141);
            this.btnAceptar.Name = "btnAceptar";
            this.btnAceptar.Size = new System.Drawing.Size(103, 43);
            this.btnAceptar.TabIndex = 3;
            this.btnAceptar.Text = "Aceptar";
            this.btnAceptar.UseVisualStyleBackColor = true;
            this.btnAceptar.Click += new System.EventHandler(this.btnAceptar_Click);
            // 
            // ContratoIntermediacion
            // 
            this.ContratoIntermediacion.Location = new System.Drawing.Point(12, 38);
            this.ContratoIntermediacion.Name = "ContratoIntermediacion";
            this.ContratoIntermediacion.Size = new System.Drawing.Size(328, 20);
            this.ContratoIntermediacion.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(12, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(142, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Contrato Intermediación";
            // 
            // Ganancia
            // 
            this.Ganancia.Location = new System.Drawing.Point(12, 100);
            this.Ganancia.Name = "Ganancia";
            this.Ganancia.Size = new System.Drawing.Size(161, 20);
            this.Ganancia.TabIndex = 1;
            this.Ganancia.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Perdida_KeyPress);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(12, 84);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(61, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Ganancia";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(176, 84);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(50, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "Perdida";
            // 
            // Perdida
            // 
            this.Perdida.Location = new System.Drawing.Point(179, 100);
            this.Perdida.Name = "Perdida";
            this.Perdida.Size = new System.Drawing.Size(161, 20);
            this.Perdida.TabIndex = 2;
            this.Perdida.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Perdida_KeyPress);
            // 
            // dlgEnajenacionAcciones
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(352, 196);
            this.ControlBox = false;
            this.Controls.Add(this.label3);
            this.Controls.Add(this.Perdida);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.Ganancia);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.ContratoIntermediacion);
            this.Controls.Add(this.btnAceptar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "dlgEnajenacionAcciones";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Enajenación de acciones (Obligatorio)";
            this.Load += new System.EventHandler(this.dlgEnajenacionAcciones_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Button btnAceptar;
        private System.Windows.Forms.TextBox ContratoIntermediacion;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox Ganancia;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox Perdida;
    }
}
