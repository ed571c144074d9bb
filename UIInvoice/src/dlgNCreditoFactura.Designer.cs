namespace UIInvoice
{
    partial class dlgNCreditoFactura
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

        #region Código generado por el Diseñador de Windows Forms

        private void InitializeComponent()
        {
            this.lblCliente = new System.Windows.Forms.Label();
            this.cboCliente = new System.Windows.Forms.ComboBox();
            this.lblFecha = new System.Windows.Forms.Label();
            this.dtpFecha = new System.Windows.Forms.DateTimePicker();
            this.lblSerie = new System.Windows.Forms.Label();
            this.cboBlock = new System.Windows.Forms.ComboBox();
            this.lblFolio = new System.Windows.Forms.Label();
            this.txtFolio = new System.Windows.Forms.TextBox();
            this.lblStatus = new System.Windows.Forms.Label();
            this.cboStatus = new System.Windows.Forms.ComboBox();
            this.dGrid = new System.Windows.Forms.DataGridView();
            this.Codigo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Descripcion = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Cantidad = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Unidad = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Precio = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IVA = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Importe = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnAgregar = new System.Windows.Forms.Button();
            this.btnQuitar = new System.Windows.Forms.Button();
            this.btnImpLocales = new System.Windows.Forms.Button();
            this.btnAtributos = new System.Windows.Forms.Button();
            this.chkRetISR = new System.Windows.Forms.CheckBox();
            this.chkRetIVA = new System.Windows.Forms.CheckBox();
            this.lblTotales = new System.Windows.Forms.Label();
            this.btnAceptar = new System.Windows.Forms.Button();
            this.btnCancelar = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // lblCliente
            // 
            this.lblCliente.AutoSize = true;
            this.lblCliente.Location = new System.Drawing.Point(12, 15);
            this.lblCliente.Text = "Cliente:";
            // 
            // cboCliente
            // 
            this.cboCliente.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCliente.Location = new System.Drawing.Point(70, 12);
            this.cboCliente.Size = new System.Drawing.Size(330, 21);
            this.cboCliente.TabIndex = 0;
            // 
            // lblFecha
            // 
            this.lblFecha.AutoSize = true;
            this.lblFecha.Location = new System.Drawing.Point(420, 15);
            this.lblFecha.Text = "Fecha:";
            // 
            // dtpFecha
            // 
            this.dtpFecha.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpFecha.Location = new System.Drawing.Point(480, 12);
            this.dtpFecha.Size = new System.Drawing.Size(150, 20);
            this.dtpFecha.TabIndex = 1;
            // 
            // lblSerie
            // 
            this.lblSerie.AutoSize = true;
            this.lblSerie.Location = new System.Drawing.Point(12, 44);
            this.lblSerie.Text = "Serie:";
            // 
            // cboBlock
            // 
            this.cboBlock.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboBlock.Location = new System.Drawing.Point(70, 41);
            this.cboBlock.Size = new System.Drawing.Size(100, 21);
            this.cboBlock.TabIndex = 2;
            // 
            // lblFolio
            // 
            this.lblFolio.AutoSize = true;
            this.lblFolio.Location = new System.Drawing.Point(190, 44);
            this.lblFolio.Text = "Folio:";
            // 
            // txtFolio
            // 
            this.txtFolio.Location = new System.Drawing.Point(235, 41);
            this.txtFolio.ReadOnly = true;
            this.txtFolio.Size = new System.Drawing.Size(100, 20);
            this.txtFolio.TabStop = false;
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Location = new System.Drawing.Point(420, 44);
            this.lblStatus.Text = "Estatus:";
            // 
            // cboStatus
            // 
            this.cboStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboStatus.Items.AddRange(new object[] { "Borrador", "Pagado", "Pendiente" });
            this.cboStatus.Location = new System.Drawing.Point(480, 41);
            this.cboStatus.Size = new System.Drawing.Size(150, 21);
            this.cboStatus.TabIndex = 3;
            // 
            // dGrid
            // 
            this.dGrid.AllowUserToAddRows = false;
            this.dGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Codigo, this.Descripcion, this.Cantidad, this.Unidad, this.Precio, this.IVA, this.Importe});
            this.dGrid.Location = new System.Drawing.Point(12, 72);
            this.dGrid.Size = new System.Drawing.Size(618, 200);
            this.dGrid.TabIndex = 4;
            this.dGrid.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dGrid_CellValueChanged);
            this.Codigo.HeaderText = "Código";
            this.Codigo.Name = "Codigo";
            this.Codigo.ReadOnly = true;
            this.Descripcion.HeaderText = "Descripción";
            this.Descripcion.Name = "Descripcion";
            this.Descripcion.ReadOnly = true;
            this.Descripcion.Width = 140;
            this.Cantidad.HeaderText = "Cantidad";
            this.Cantidad.Name = "Cantidad";
            this.Cantidad.Width = 70;
            this.Unidad.HeaderText = "Unidad";
            this.Unidad.Name = "Unidad";
            this.Unidad.Width = 70;
            this.Precio.HeaderText = "Precio";
            this.Precio.Name = "Precio";
            this.Precio.Width = 70;
            this.IVA.HeaderText = "% IVA";
            this.IVA.Name = "IVA";
            this.IVA.ReadOnly = true;
            this.IVA.Width = 50;
            this.Importe.HeaderText = "Importe";
            this.Importe.Name = "Importe";
            this.Importe.ReadOnly = true;
            this.Importe.Width = 80;
            // 
            // btnAgregar
            // 
            this.btnAgregar.Location = new System.Drawing.Point(12, 280);
            this.btnAgregar.Size = new System.Drawing.Size(120, 23);
            this.btnAgregar.TabIndex = 5;
            this.btnAgregar.Text = "Agregar &producto";
            this.btnAgregar.Click += new System.EventHandler(this.btnAgregar_Click);
            // 
            // btnQuitar
            // 
            this.btnQuitar.Location = new System.Drawing.Point(138, 280);
            this.btnQuitar.Size = new System.Drawing.Size(80, 23);
            this.btnQuitar.TabIndex = 6;
            this.btnQuitar.Text = "&Quitar";
            this.btnQuitar.Click += new System.EventHandler(this.btnQuitar_Click);
            // 
            // btnImpLocales
            // 
            this.btnImpLocales.Location = new System.Drawing.Point(12, 309);
            this.btnImpLocales.Size = new System.Drawing.Size(206, 23);
            this.btnImpLocales.TabIndex = 7;
            this.btnImpLocales.Text = "Otros &impuestos locales";
            this.btnImpLocales.Click += new System.EventHandler(this.btnImpLocales_Click);
            // 
            // btnAtributos
            // 
            this.btnAtributos.Location = new System.Drawing.Point(12, 338);
            this.btnAtributos.Size = new System.Drawing.Size(206, 23);
            this.btnAtributos.TabIndex = 8;
            this.btnAtributos.Text = "&Atributos adicionales";
            this.btnAtributos.Click += new System.EventHandler(this.btnAtributos_Click);
            // 
            // chkRetISR
            // 
            this.chkRetISR.AutoSize = true;
            this.chkRetISR.Location = new System.Drawing.Point(240, 284);
            this.chkRetISR.TabIndex = 9;
            this.chkRetISR.Text = "Retener ISR";
            this.chkRetISR.CheckedChanged += new System.EventHandler(this.calcular);
            // 
            // chkRetIVA
            // 
            this.chkRetIVA.AutoSize = true;
            this.chkRetIVA.Location = new System.Drawing.Point(240, 310);
            this.chkRetIVA.TabIndex = 10;
            this.chkRetIVA.Text = "Retener IVA";
            this.chkRetIVA.CheckedChanged += new System.EventHandler(this.calcular);
            // 
            // lblTotales
            // 
            this.lblTotales.Location = new System.Drawing.Point(420, 280);
            this.lblTotales.Size = new System.Drawing.Size(210, 120);
            this.lblTotales.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // btnAceptar
            // 
            this.btnAceptar.Location = new System.Drawing.Point(474, 410);
            this.btnAceptar.Size = new System.Drawing.Size(75, 23);
            this.btnAceptar.TabIndex = 11;
            this.btnAceptar.Text = "A&ceptar";
            this.btnAceptar.Click += new System.EventHandler(this.btnAceptar_Click);
            // 
            // btnCancelar
            // 
            this.btnCancelar.Location = new System.Drawing.Point(555, 410);
            this.btnCancelar.Size = new System.Drawing.Size(75, 23);
            this.btnCancelar.TabIndex = 12;
            this.btnCancelar.Text = "Ca&ncelar";
            this.btnCancelar.Click += new System.EventHandler(this.btnCancelar_Click);
            // 
            // dlgNCreditoFactura
            // 
            this.ClientSize = new System.Drawing.Size(642, 445);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.lblCliente, this.cboCliente, this.lblFecha, this.dtpFecha, this.lblSerie, this.cboBlock,
            this.lblFolio, this.txtFolio, this.lblStatus, this.cboStatus, this.dGrid, this.btnAgregar,
            this.btnQuitar, this.btnImpLocales, this.btnAtributos, this.chkRetISR, this.chkRetIVA,
            this.lblTotales, this.btnAceptar, this.btnCancelar});
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "dlgNCreditoFactura";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.dlgNCreditoFactura_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        protected System.Windows.Forms.Label lblCliente;
        protected System.Windows.Forms.ComboBox cboCliente;
        protected System.Windows.Forms.Label lblFecha;
        public System.Windows.Forms.DateTimePicker dtpFecha;
        protected System.Windows.Forms.Label lblSerie;
        protected System.Windows.Forms.ComboBox cboBlock;
        protected System.Windows.Forms.Label lblFolio;
        protected System.Windows.Forms.TextBox txtFolio;
        protected System.Windows.Forms.Label lblStatus;
        protected System.Windows.Forms.ComboBox cboStatus;
        protected System.Windows.Forms.DataGridView dGrid;
        private System.Windows.Forms.DataGridViewTextBoxColumn Codigo;
        private System.Windows.Forms.DataGridViewTextBoxColumn Descripcion;
        private System.Windows.Forms.DataGridViewTextBoxColumn Cantidad;
        private System.Windows.Forms.DataGridViewTextBoxColumn Unidad;
        private System.Windows.Forms.DataGridViewTextBoxColumn Precio;
        private System.Windows.Forms.DataGridViewTextBoxColumn IVA;
        private System.Windows.Forms.DataGridViewTextBoxColumn Importe;
        protected System.Windows.Forms.Button btnAgregar;
        protected System.Windows.Forms.Button btnQuitar;
        protected System.Windows.Forms.Button btnImpLocales;
        protected System.Windows.Forms.Button btnAtributos;
        protected System.Windows.Forms.CheckBox chkRetISR;
        protected System.Windows.Forms.CheckBox chkRetIVA;
        protected System.Windows.Forms.Label lblTotales;
        protected System.Windows.Forms.Button btnAceptar;
        protected System.Windows.Forms.Button btnCancelar;
    }
}
