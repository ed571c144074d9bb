namespace UIInvoice
{
    partial class Notario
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Notario));
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblTotal = new System.Windows.Forms.Label();
            this.lblImpuesto1 = new System.Windows.Forms.Label();
            this.lblSubtotal = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.btnCancelar = new System.Windows.Forms.Button();
            this.btnGuardar = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.lblIntNot = new System.Windows.Forms.Label();
            this.txtInstNotarial = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.dtpFecha = new System.Windows.Forms.DateTimePicker();
            this.lblTituloVendedorComprador = new System.Windows.Forms.Label();
            this.btnEditarAdquiriente = new System.Windows.Forms.Button();
            this.btnEditarEnajenante = new System.Windows.Forms.Button();
            this.btnAgregarAdquiriente = new System.Windows.Forms.Button();
            this.btnAgregarEnajenante = new System.Windows.Forms.Button();
            this.txtAdquiriente = new System.Windows.Forms.TextBox();
            this.txtEnajenante = new System.Windows.Forms.TextBox();
            this.lblAdquiriente = new System.Windows.Forms.Label();
            this.lblEnajenante = new System.Windows.Forms.Label();
            this.dtgProducto = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnQuitarFila = new System.Windows.Forms.Button();
            this.btnNuevoConcepto = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtgProducto)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.panel1.Controls.Add(this.lblTotal);
            this.panel1.Controls.Add(this.lblImpuesto1);
            this.panel1.Controls.Add(this.lblSubtotal);
            this.panel1.Controls.Add(this.label9);
            this.panel1.Controls.Add(this.label8);
            this.panel1.Controls.Add(this.label6);
            this.panel1.Controls.Add(this.btnCancelar);
            this.panel1.Controls.Add(this.btnGuardar);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.dtgProducto);
            this.panel1.Controls.Add(this.btnQuitarFila);
            this.panel1.Controls.Add(this.btnNuevoConcepto);
            this.panel1.Location = new System.Drawing.Point(-4, -1);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(754, 402);
            this.panel1.TabIndex = 5;
            // 
            // lblTotal
            // 
            this.lblTotal.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.lblTotal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTotal.Location = new System.Drawing.Point(254, 372);
            this.lblTotal.Name = "lblTotal";
            this.lblTotal.Size = new System.Drawing.Size(104, 20);
            this.lblTotal.TabIndex = 96;
            this.lblTotal.Text = "-";
            this.lblTotal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblImpuesto1
            // 
            this.lblImpuesto1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.lblImpuesto1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblImpuesto1.Location = new System.Drawing.Point(61, 368);
            this.lblImpuesto1.Name = "lblImpuesto1";
            this.lblImpuesto1.Size = new System.Drawing.Size(98, 21);
            this.lblImpuesto1.TabIndex = 95;
            this.lblImpuesto1.Text = "-";
            this.lblImpuesto1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblSubtotal
            // 
            this.lblSubtotal.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.lblSubtotal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSubtotal.Location = new System.Drawing.Point(60, 337);
            this.lblSubtotal.Name = "lblSubtotal";
            this.lblSubtotal.Size = new System.Drawing.Size(99, 20);
            this.lblSubtotal.TabIndex = 92;
            this.lblSubtotal.Text = "-";
            this.lblSubtotal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.Location = new System.Drawing.Point(215, 374);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(40, 13);
            this.label9.TabIndex = 91;
            this.label9.Text = "Total:";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.Location = new System.Drawing.Point(12, 372);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(27, 13);
            this.label8.TabIndex = 90;
            this.label8.Text = "IVA:";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(10, 337);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(45, 13);
            this.label6.TabIndex = 87;
            this.label6.Text = "Importe:";
            // 
            // btnCancelar
            // 
            this.btnCancelar.Location = new System.Drawing.Point(671, 339);
            this.btnCancelar.Name = "btnCancelar";
            this.btnCancelar.Size = new System.Drawing.Size(75, 54);
            this.btnCancelar.TabIndex = 16;
            this.btnCancelar.Text = "Cancelar";
            this.btnCancelar.UseVisualStyleBackColor = true;
            this.btnCancelar.Click += new System.EventHandler(this.btnCancelar_Click);
            // 
            // btnGuardar
            // 
            this.btnGuardar.Location = new System.Drawing.Point(586, 339);
            this.btnGuardar.Name = "btnGuardar";
            this.btnGuardar.Size = new System.Drawing.Size(78, 54);
            this.btnGuardar.TabIndex = 15;
            this.btnGuardar.Text = "Guardar";
            this.btnGuardar.UseVisualStyleBackColor = true;
            this.btnGuardar.Click += new System.EventHandler(this.btnGuardar_Click);
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.lblIntNot);
            this.panel2.Controls.Add(this.txtInstNotarial);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Controls.Add(this.dtpFecha);
            this.panel2.Controls.Add(this.lblTituloVendedorComprador);
            this.panel2.Controls.Add(this.btnEditarAdquiriente);
            this.panel2.Controls.Add(this.btnEditarEnajenante);
            this.panel2.Controls.Add(this.btnAgregarAdquiriente);
            this.panel2.Controls.Add(this.btnAgregarEnajenante);
            this.panel2.Controls.Add(this.txtAdquiriente);
            this.panel2.Controls.Add(this.txtEnajenante);
            this.panel2.Controls.Add(this.lblAdquiriente);
            this.panel2.Controls.Add(this.lblEnajenante);
            this.panel2.Location = new System.Drawing.Point(12, 13);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(727, 129);
            this.panel2.TabIndex = 14;
            // 
            // lblIntNot
            // 
            this.lblIntNot.AutoSize = true;
            this.lblIntNot.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblIntNot.Location = new System.Drawing.Point(453, 107);
            this.lblIntNot.Name = "lblIntNot";
            this.lblIntNot.Size = new System.Drawing.Size(187, 13);
            this.lblIntNot.TabIndex = 96;
            this.lblIntNot.Text = "Número de instrumento notarial:";
            // 
            // txtInstNotarial
            // 
            this.txtInstNotarial.Location = new System.Drawing.Point(646, 104);
            this.txtInstNotarial.MaxLength = 6;
            this.txtInstNotarial.Name = "txtInstNotarial";
            this.txtInstNotarial.Size = new System.Drawing.Size(66, 20);
            this.txtInstNotarial.TabIndex = 95;
            this.txtInstNotarial.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtInstNotarial_KeyPress);
            this.txtInstNotarial.Leave += new System.EventHandler(this.txtInstNotarial_Leave);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(617, 2);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(40, 13);
            this.label1.TabIndex = 94;
            this.label1.Text = "Fecha:";
            // 
            // dtpFecha
            // 
            this.dtpFecha.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpFecha.Location = new System.Drawing.Point(618, 18);
            this.dtpFecha.Name = "dtpFecha";
            this.dtpFecha.Size = new System.Drawing.Size(94, 20);
            this.dtpFecha.TabIndex = 88;
            // 
            // lblTituloVendedorComprador
            // 
            this.lblTituloVendedorComprador.AutoSize = true;
            this.lblTituloVendedorComprador.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTituloVendedorComprador.Location = new System.Drawing.Point(39, 6);
            this.lblTituloVendedorComprador.Name = "lblTituloVendedorComprador";
            this.lblTituloVendedorComprador.Size = new System.Drawing.Size(273, 20);
            this.lblTituloVendedorComprador.TabIndex = 79;
            this.lblTituloVendedorComprador.Text = "Datos del vendedor y comprador:";
            // 
            // btnEditarAdquiriente
            // 
            this.btnEditarAdquiriente.Image = global::UIInvoice.Properties.Resources.pencil_16;
            this.btnEditarAdquiriente.Location = new System.Drawing.Point(476, 75);
            this.btnEditarAdquiriente.Name = "btnEditarAdquiriente";
            this.btnEditarAdquiriente.Size = new System.Drawing.Size(29, 23);
            this.btnEditarAdquiriente.TabIndex = 85;
            this.btnEditarAdquiriente.UseVisualStyleBackColor = true;
            this.btnEditarAdquiriente.Click += new System.EventHandler(this.btnEditarAdquiriente_Click);
            // 
            // btnEditarEnajenante
            // 
            this.btnEditarEnajenante.Image = global::UIInvoice.Properties.Resources.pencil_16;
            this.btnEditarEnajenante.Location = new System.Drawing.Point(476, 37);
            this.btnEditarEnajenante.Name = "btnEditarEnajenante";
            this.btnEditarEnajenante.Size = new System.Drawing.Size(29, 23);
            this.btnEditarEnajenante.TabIndex = 84;
            this.btnEditarEnajenante.UseVisualStyleBackColor = true;
            this.btnEditarEnajenante.Click += new System.EventHandler(this.btnEditarEnajenante_Click);
            // 
            // btnAgregarAdquiriente
            // 
            this.btnAgregarAdquiriente.Image = global::UIInvoice.Properties.Resources.plus_16;
            this.btnAgregarAdquiriente.Location = new System.Drawing.Point(441, 76);
            this.btnAgregarAdquiriente.Name = "btnAgregarAdquiriente";
            this.btnAgregarAdquiriente.Size = new System.Drawing.Size(29, 23);
            this.btnAgregarAdquiriente.TabIndex = 83;
            this.btnAgregarAdquiriente.UseVisualStyleBackColor = true;
            this.btnAgregarAdquiriente.Click += new System.EventHandler(this.btnAgregarAdquiriente_Click);
            // 
            // btnAgregarEnajenante
            // 
            this.btnAgregarEnajenante.Image = global::UIInvoice.Properties.Resources.plus_16;
            this.btnAgregarEnajenante.Location = new System.Drawing.Point(441, 37);
            this.btnAgregarEnajenante.Name = "btnAgregarEnajenante";
            this.btnAgregarEnajenante.Size = new System.Drawing.Size(29, 23);
            this.btnAgregarEnajenante.TabIndex = 82;
            this.btnAgregarEnajenante.UseVisualStyleBackColor = true;
            this.btnAgregarEnajenante.Click += new System.EventHandler(this.btnAgregarEnajenante_Click);
            // 
            // txtAdquiriente
            // 
            this.txtAdquiriente.Location = new System.Drawing.Point(142, 78);
            this.txtAdquiriente.Name = "txtAdquiriente";
            this.txtAdquiriente.Size = new System.Drawing.Size(289, 20);
            this.txtAdquiriente.TabIndex = 81;
            // 
            // txtEnajenante
            // 
            this.txtEnajenante.Location = new System.Drawing.Point(142, 38);
            this.txtEnajenante.Name = "txtEnajenante";
            this.txtEnajenante.Size = new System.Drawing.Size(289, 20);
            this.txtEnajenante.TabIndex = 79;
            // 
            // lblAdquiriente
            // 
            this.lblAdquiriente.AutoSize = true;
            this.lblAdquiriente.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAdquiriente.Location = new System.Drawing.Point(46, 81);
            this.lblAdquiriente.Name = "lblAdquiriente";
            this.lblAdquiriente.Size = new System.Drawing.Size(75, 13);
            this.lblAdquiriente.TabIndex = 80;
            this.lblAdquiriente.Text = "Adquiriente:";
            this.lblAdquiriente.Click += new System.EventHandler(this.lblAdquiriente_Click);
            // 
            // lblEnajenante
            // 
            this.lblEnajenante.AutoSize = true;
            this.lblEnajenante.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblEnajenante.Location = new System.Drawing.Point(46, 41);
            this.lblEnajenante.Name = "lblEnajenante";
            this.lblEnajenante.Size = new System.Drawing.Size(75, 13);
            this.lblEnajenante.TabIndex = 79;
            this.lblEnajenante.Text = "Enajenante:";
            // 
            // dtgProducto
            // 
            this.dtgProducto.AllowUserToAddRows = false;
            this.dtgProducto.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dtgProducto.BackgroundColor = System.Drawing.Color.White;
            this.dtgProducto.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dtgProducto.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2,
            this.Column3,
            this.Column4});
            this.dtgProducto.GridColor = System.Drawing.Color.Gray;
            this.dtgProducto.Location = new System.Drawing.Point(12, 187);
            this.dtgProducto.MultiSelect = false;
            this.dtgProducto.Name = "dtgProducto";
            this.dtgProducto.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dtgProducto.Size = new System.Drawing.Size(731, 145);
            this.dtgProducto.TabIndex = 13;
            this.dtgProducto.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dtgProducto_CellContentClick_1);
            // 
            // Column1
            // 
            this.Column1.HeaderText = "Descripcion";
            this.Column1.Name = "Column1";
            // 
            // Column2
            // 
            this.Column2.HeaderText = "IVA";
            this.Column2.Name = "Column2";
            // 
            // Column3
            // 
            this.Column3.HeaderText = "Total";
            this.Column3.Name = "Column3";
            // 
            // Column4
            // 
            this.Column4.HeaderText = "Referencias";
            this.Column4.Name = "Column4";
            // 
            // btnQuitarFila
            // 
            this.btnQuitarFila.Image = ((System.Drawing.Image)(resources.GetObject("btnQuitarFila.Image")));
            this.btnQuitarFila.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnQuitarFila.Location = new System.Drawing.Point(631, 156);
            this.btnQuitarFila.Name = "btnQuitarFila";
            this.btnQuitarFila.Size = new System.Drawing.Size(108, 25);
            this.btnQuitarFila.TabIndex = 12;
            this.btnQuitarFila.Text = "Quitar Fila (Supr)";
            this.btnQuitarFila.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnQuitarFila.UseVisualStyleBackColor = true;
            this.btnQuitarFila.Click += new System.EventHandler(this.btnQuitarFila_Click);
            // 
            // btnNuevoConcepto
            // 
            this.btnNuevoConcepto.Image = ((System.Drawing.Image)(resources.GetObject("btnNuevoConcepto.Image")));
            this.btnNuevoConcepto.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnNuevoConcepto.Location = new System.Drawing.Point(486, 156);
            this.btnNuevoConcepto.Name = "btnNuevoConcepto";
            this.btnNuevoConcepto.Size = new System.Drawing.Size(127, 25);
            this.btnNuevoConcepto.TabIndex = 11;
            this.btnNuevoConcepto.Text = "Nuevo concepto (F2)";
            this.btnNuevoConcepto.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnNuevoConcepto.UseVisualStyleBackColor = true;
            this.btnNuevoConcepto.Click += new System.EventHandler(this.btnNuevoConcepto_Click);
            // 
            // Notario
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(751, 397);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximumSize = new System.Drawing.Size(767, 435);
            this.MinimumSize = new System.Drawing.Size(767, 435);
            this.Name = "Notario";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Notario";
            this.Load += new System.EventHandler(this.Notario_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Notario_KeyDown);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtgProducto)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnQuitarFila;
        private System.Windows.Forms.Button btnNuevoConcepto;
        private System.Windows.Forms.DataGridView dtgProducto;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label lblAdquiriente;
        private System.Windows.Forms.Label lblEnajenante;
        private System.Windows.Forms.Button btnAgregarEnajenante;
        private System.Windows.Forms.TextBox txtAdquiriente;
        private System.Windows.Forms.TextBox txtEnajenante;
        private System.Windows.Forms.Button btnEditarEnajenante;
        private System.Windows.Forms.Button btnAgregarAdquiriente;
        private System.Windows.Forms.Label lblTituloVendedorComprador;
        private System.Windows.Forms.Button btnEditarAdquiriente;
        private System.Windows.Forms.Button btnCancelar;
        private System.Windows.Forms.Button btnGuardar;
        private System.Windows.Forms.Label label1;
        public System.Windows.Forms.DateTimePicker dtpFecha;
        private System.Windows.Forms.Label lblTotal;
        private System.Windows.Forms.Label lblImpuesto1;
        private System.Windows.Forms.Label lblSubtotal;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column3;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column4;
        private System.Windows.Forms.Label lblIntNot;
        private System.Windows.Forms.TextBox txtInstNotarial;
    }
}
