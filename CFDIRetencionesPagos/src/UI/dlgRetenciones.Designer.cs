namespace CFDIRetencionesPagos.UI
{
    partial class dlgRetenciones
    {
        private void InitializeComponent()
        {
            this.lstSeries = new System.Windows.Forms.ComboBox();
            this.folioInterno = new System.Windows.Forms.TextBox();
            this.fechaEmision = new System.Windows.Forms.DateTimePicker();
            this.lstTipoRetencion = new System.Windows.Forms.ComboBox();
            this.txtOtroTipo = new System.Windows.Forms.TextBox();
            this.txtReceptor = new System.Windows.Forms.TextBox();
            this.btnBuscarReceptor = new System.Windows.Forms.Button();
            this.extranjero = new System.Windows.Forms.CheckBox();
            this.lstPaisReceptor = new System.Windows.Forms.ComboBox();
            this.periodoMesInicial = new System.Windows.Forms.ComboBox();
            this.periodoMesFinal = new System.Windows.Forms.ComboBox();
            this.periodoEjercicioFiscal = new System.Windows.Forms.ComboBox();
            this.montoTotOperacion = new System.Windows.Forms.TextBox();
            this.montoTotGrav = new System.Windows.Forms.TextBox();
            this.montoTotExent = new System.Windows.Forms.TextBox();
            this.montoTotRet = new System.Windows.Forms.TextBox();
            this.detalleRetenciones = new System.Windows.Forms.DataGridView();
            this.BaseRet = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Impuesto = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.montoRet = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TipoPagoRet = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.delDetail = new System.Windows.Forms.Button();
            this.btnGuardar = new System.Windows.Forms.Button();
            this.btnTimbrar = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.detalleRetenciones)).BeginInit();
            this.SuspendLayout();
            // 
            // lstSeries
            // 
            this.lstSeries.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.lstSeries.Location = new System.Drawing.Point(12, 31);
            this.lstSeries.Name = "lstSeries";
            this.lstSeries.Size = new System.Drawing.Size(90, 21);
            this.lstSeries.TabIndex = 0;
            this.lstSeries.SelectedIndexChanged += new System.EventHandler(this.lstSeries_SelectedIndexChanged);
            // 
            // folioInterno
            // 
            this.folioInterno.Location = new System.Drawing.Point(110, 31);
            this.folioInterno.Name = "folioInterno";
            this.folioInterno.Size = new System.Drawing.Size(90, 20);
            this.folioInterno.TabIndex = 1;
            // 
            // fechaEmision
            // 
            this.fechaEmision.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.fechaEmision.Location = new System.Drawing.Point(210, 31);
            this.fechaEmision.Name = "fechaEmision";
            this.fechaEmision.Size = new System.Drawing.Size(110, 20);
            this.fechaEmision.TabIndex = 2;
            // 
            // lstTipoRetencion
            // 
            this.lstTipoRetencion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.lstTipoRetencion.Location = new System.Drawing.Point(12, 76);
            this.lstTipoRetencion.Name = "lstTipoRetencion";
            this.lstTipoRetencion.Size = new System.Drawing.Size(400, 21);
            this.lstTipoRetencion.TabIndex = 3;
            // 
            // txtOtroTipo
            // 
            this.txtOtroTipo.Location = new System.Drawing.Point(420, 76);
            this.txtOtroTipo.Name = "txtOtroTipo";
            this.txtOtroTipo.Size = new System.Drawing.Size(205, 20);
            this.txtOtroTipo.TabIndex = 4;
            // 
            // txtReceptor
            // 
            this.txtReceptor.Location = new System.Drawing.Point(12, 121);
            this.txtReceptor.Name = "txtReceptor";
            this.txtReceptor.ReadOnly = true;
            this.txtReceptor.Size = new System.Drawing.Size(300, 20);
            this.txtReceptor.TabIndex = 5;
            // 
            // btnBuscarReceptor
            // 
            this.btnBuscarReceptor.Location = new System.Drawing.Point(318, 120);
            this.btnBuscarReceptor.Name = "btnBuscarReceptor";
            this.btnBuscarReceptor.Size = new System.Drawing.Size(30, 22);
            this.btnBuscarReceptor.TabIndex = 6;
            this.btnBuscarReceptor.Text = "...";
            this.btnBuscarReceptor.Click += new System.EventHandler(this.btnBuscarReceptor_Click);
            // 
            // extranjero
            // 
            this.extranjero.AutoSize = true;
            this.extranjero.Location = new System.Drawing.Point(360, 122);
            this.extranjero.Name = "extranjero";
            this.extranjero.TabIndex = 7;
            this.extranjero.Text = "Receptor extranjero";
            // 
            // lstPaisReceptor
            // 
            this.lstPaisReceptor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.lstPaisReceptor.Location = new System.Drawing.Point(490, 121);
            this.lstPaisReceptor.Name = "lstPaisReceptor";
            this.lstPaisReceptor.Size = new System.Drawing.Size(135, 21);
            this.lstPaisReceptor.TabIndex = 8;
            // 
            // periodoMesInicial
            // 
            this.periodoMesInicial.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.periodoMesInicial.Location = new System.Drawing.Point(12, 166);
            this.periodoMesInicial.Name = "periodoMesInicial";
            this.periodoMesInicial.Size = new System.Drawing.Size(120, 21);
            this.periodoMesInicial.TabIndex = 9;
            // 
            // periodoMesFinal
            // 
            this.periodoMesFinal.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.periodoMesFinal.Location = new System.Drawing.Point(140, 166);
            this.periodoMesFinal.Name = "periodoMesFinal";
            this.periodoMesFinal.Size = new System.Drawing.Size(120, 21);
            this.periodoMesFinal.TabIndex = 10;
            // 
            // periodoEjercicioFiscal
            // 
            this.periodoEjercicioFiscal.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.periodoEjercicioFiscal.Location = new System.Drawing.Point(268, 166);
            this.periodoEjercicioFiscal.Name = "periodoEjercicioFiscal";
            this.periodoEjercicioFiscal.Size = new System.Drawing.Size(80, 21);
            this.periodoEjercicioFiscal.TabIndex = 11;
            // 
            // montoTotOperacion
            // 
            this.montoTotOperacion.Location = new System.Drawing.Point(12, 211);
            this.montoTotOperacion.Name = "montoTotOperacion";
            this.montoTotOperacion.Size = new System.Drawing.Size(145, 20);
            this.montoTotOperacion.TabIndex = 12;
            this.montoTotOperacion.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.montoTot_KeyPress);
            // 
            // montoTotGrav
            // 
            this.montoTotGrav.Location = new System.Drawing.Point(165, 211);
            this.montoTotGrav.Name = "montoTotGrav";
            this.montoTotGrav.Size = new System.Drawing.Size(145, 20);
            this.montoTotGrav.TabIndex = 13;
            this.montoTotGrav.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.montoTot_KeyPress);
            // 
            // montoTotExent
            // 
            this.montoTotExent.Location = new System.Drawing.Point(318, 211);
            this.montoTotExent.Name = "montoTotExent";
            this.montoTotExent.Size = new System.Drawing.Size(145, 20);
            this.montoTotExent.TabIndex = 14;
            this.montoTotExent.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.montoTot_KeyPress);
            // 
            // montoTotRet
            // 
            this.montoTotRet.Location = new System.Drawing.Point(471, 211);
            this.montoTotRet.Name = "montoTotRet";
            this.montoTotRet.Size = new System.Drawing.Size(154, 20);
            this.montoTotRet.TabIndex = 15;
            this.montoTotRet.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.montoTot_KeyPress);
            // 
            // detalleRetenciones
            // 
            this.detalleRetenciones.BackgroundColor = System.Drawing.Color.White;
            this.detalleRetenciones.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.BaseRet,
            this.Impuesto,
            this.montoRet,
            this.TipoPagoRet});
            this.detalleRetenciones.Location = new System.Drawing.Point(12, 268);
            this.detalleRetenciones.Name = "detalleRetenciones";
            this.detalleRetenciones.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.detalleRetenciones.Size = new System.Drawing.Size(613, 180);
            this.detalleRetenciones.TabIndex = 17;
            this.detalleRetenciones.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.detalleRetenciones_CellContentClick);
            // 
            // BaseRet
            // 
            this.BaseRet.HeaderText = "Base del impuesto";
            this.BaseRet.Name = "BaseRet";
            this.BaseRet.Width = 130;
            // 
            // Impuesto
            // 
            this.Impuesto.HeaderText = "Impuesto";
            this.Impuesto.Name = "Impuesto";
            this.Impuesto.Width = 110;
            // 
            // montoRet
            // 
            this.montoRet.HeaderText = "Monto retenido";
            this.montoRet.Name = "montoRet";
            this.montoRet.Width = 130;
            // 
            // TipoPagoRet
            // 
            this.TipoPagoRet.HeaderText = "Tipo de pago";
            this.TipoPagoRet.Items.AddRange(new object[] {
            "Pago definitivo",
            "Pago provisional"});
            this.TipoPagoRet.Name = "TipoPagoRet";
            this.TipoPagoRet.Width = 180;
            // 
            // delDetail
            // 
            this.delDetail.Location = new System.Drawing.Point(525, 240);
            this.delDetail.Name = "delDetail";
            this.delDetail.Size = new System.Drawing.Size(100, 23);
            this.delDetail.TabIndex = 16;
            this.delDetail.Text = "Eliminar detalle";
            this.delDetail.Click += new System.EventHandler(this.delDetail_Click);
            // 
            // btnGuardar
            // 
            this.btnGuardar.Location = new System.Drawing.Point(380, 460);
            this.btnGuardar.Name = "btnGuardar";
            this.btnGuardar.Size = new System.Drawing.Size(120, 30);
            this.btnGuardar.TabIndex = 18;
            this.btnGuardar.Text = "Guardar";
            this.btnGuardar.Click += new System.EventHandler(this.btnGuardar_Click);
            // 
            // btnTimbrar
            // 
            this.btnTimbrar.Location = new System.Drawing.Point(505, 460);
            this.btnTimbrar.Name = "btnTimbrar";
            this.btnTimbrar.Size = new System.Drawing.Size(120, 30);
            this.btnTimbrar.TabIndex = 19;
            this.btnTimbrar.Text = "Guardar y timbrar";
            this.btnTimbrar.Click += new System.EventHandler(this.btnTimbrar_Click);
            // 
            // dlgRetenciones
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(640, 502);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.lstSeries, this.folioInterno, this.fechaEmision, this.lstTipoRetencion, this.txtOtroTipo,
            this.txtReceptor, this.btnBuscarReceptor, this.extranjero, this.lstPaisReceptor,
            this.periodoMesInicial, this.periodoMesFinal, this.periodoEjercicioFiscal,
            this.montoTotOperacion, this.montoTotGrav, this.montoTotExent, this.montoTotRet,
            this.delDetail, this.detalleRetenciones, this.btnGuardar, this.btnTimbrar});
            this.agregarEtiqueta("Serie", 12, 15);
            this.agregarEtiqueta("Folio interno", 110, 15);
            this.agregarEtiqueta("Fecha de emisión", 210, 15);
            this.agregarEtiqueta("Tipo de retención", 12, 60);
            this.agregarEtiqueta("Descripción (otro tipo)", 420, 60);
            this.agregarEtiqueta("Receptor", 12, 105);
            this.agregarEtiqueta("País del receptor", 490, 105);
            this.agregarEtiqueta("Mes inicial", 12, 150);
            this.agregarEtiqueta("Mes final", 140, 150);
            this.agregarEtiqueta("Ejercicio", 268, 150);
            this.agregarEtiqueta("Monto total de la operación", 12, 195);
            this.agregarEtiqueta("Monto total gravado", 165, 195);
            this.agregarEtiqueta("Monto total exento", 318, 195);
            this.agregarEtiqueta("Monto total retenido", 471, 195);
            this.agregarEtiqueta("Impuestos retenidos", 12, 248);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "dlgRetenciones";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Constancia de retenciones y pagos";
            ((System.ComponentModel.ISupportInitialize)(this.detalleRetenciones)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Etiqueta fija del formulario en la posición indicada.
        /// </summary>
        private void agregarEtiqueta(string Texto, int X, int Y)
        {
            System.Windows.Forms.Label Etiqueta = new System.Windows.Forms.Label();
            Etiqueta.AutoSize = true;
            Etiqueta.Location = new System.Drawing.Point(X, Y);
            Etiqueta.Text = Texto;
            this.Controls.Add(Etiqueta);
        }

        private System.Windows.Forms.ComboBox lstSeries;
        private System.Windows.Forms.TextBox folioInterno;
        private System.Windows.Forms.DateTimePicker fechaEmision;
        private System.Windows.Forms.TextBox txtReceptor;
        private System.Windows.Forms.ComboBox periodoMesInicial;
        private System.Windows.Forms.ComboBox periodoMesFinal;
        private System.Windows.Forms.ComboBox periodoEjercicioFiscal;
        private System.Windows.Forms.Button delDetail;
        private System.Windows.Forms.Button btnGuardar;
        private System.Windows.Forms.Button btnTimbrar;
    }
}
