namespace CFDIRetencionesPagos.UI
{
    partial class brwCFDIRetYPagos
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(brwCFDIRetYPagos));
            this.dgvRetyPagos = new System.Windows.Forms.DataGridView();
            this.Sys_PK = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Serie = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Folio = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Receptor = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ReceptorRFC = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ReceptorCURP = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FechaEmision = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NumCert = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CveRetencion = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.DescRetencion = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MesIni = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MesFin = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Ejercicio = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.montoTotOperacion = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.montoTotGravado = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.montoTotExent = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.montoTotRet = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.HasTFD = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.HasCFD = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Cancelado = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.FechaCancelacion = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CFDPath = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.openCFD = new System.Windows.Forms.DataGridViewButtonColumn();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.nuevaConstancia = new System.Windows.Forms.ToolStripButton();
            this.modificarConstancia = new System.Windows.Forms.ToolStripButton();
            this.eliminarConstancia = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.actualizarGrid = new System.Windows.Forms.ToolStripButton();
            this.enviarCorreo = new System.Windows.Forms.ToolStripButton();
            this.exportarConstancia = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.timbrarConstancia = new System.Windows.Forms.ToolStripButton();
            this.cancelarConstancia = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.lstMes = new System.Windows.Forms.ToolStripComboBox();
            this.lstAnio = new System.Windows.Forms.ToolStripComboBox();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dgvRetyPagos)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgvRetyPagos
            // 
            this.dgvRetyPagos.AllowUserToAddRows = false;
            this.dgvRetyPagos.AllowUserToDeleteRows = false;
            this.dgvRetyPagos.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvRetyPagos.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
            this.dgvRetyPagos.BackgroundColor = System.Drawing.Color.White;
            this.dgvRetyPagos.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvRetyPagos.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Sys_PK,
            this.Serie,
            this.Folio,
            this.Receptor,
            this.ReceptorRFC,
            this.ReceptorCURP,
            this.FechaEmision,
            this.NumCert,
            this.CveRetencion,
            this.DescRetencion,
            this.MesIni,
            this.MesFin,
            this.Ejercicio,
            this.montoTotOperacion,
            this.montoTotGravado,
            this.montoTotExent,
            this.montoTotRet,
            this.HasTFD,
            this.HasCFD,
            this.Cancelado,
            this.FechaCancelacion,
            this.CFDPath,
            this.openCFD});
            this.dgvRetyPagos.Location = new System.Drawing.Point(0, 80);
            this.dgvRetyPagos.MultiSelect = false;
            this.dgvRetyPagos.Name = "dgvRetyPagos";
            this.dgvRetyPagos.RowHeadersVisible = false;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvRetyPagos.RowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvRetyPagos.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvRetyPagos.Size = new System.Drawing.Size(784, 343);
            this.dgvRetyPagos.TabIndex = 0;
            this.dgvRetyPagos.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvRetyPagos_CellContentClick);
            this.dgvRetyPagos.DoubleClick += new System.EventHandler(this.dgvRetyPagos_DoubleClick);
            // 
            // Sys_PK
            // 
            this.Sys_PK.DataPropertyName = "Sys_PK";
            this.Sys_PK.HeaderText = "Sys_PK";
            this.Sys_PK.Name = "Sys_PK";
            this.Sys_PK.ReadOnly = true;
            this.Sys_PK.Visible = false;
            this.Sys_PK.Width = 50;
            // 
            // Serie
            // 
            this.Serie.DataPropertyName = "Serie";
            this.Serie.FillWeight = 50F;
            this.Serie.HeaderText = "Serie";
            this.Serie.Name = "Serie";
            this.Serie.ReadOnly = true;
            this.Serie.Width = 70;
            // 
            // Folio
            // 
            this.Folio.DataPropertyName = "Folio";
            this.Folio.HeaderText = "Folio Interno";
            this.Folio.Name = "Folio";
            this.Folio.ReadOnly = true;
            this.Folio.Width = 70;
            // 
            // Receptor
            // 
            this.Receptor.DataPropertyName = "Receptor";
            this.Receptor.FillWeight = 400F;
            this.Receptor.HeaderText = "Receptor";
            this.Receptor.Name = "Receptor";
            this.Receptor.ReadOnly = true;
            this.Receptor.Width = 300;
            // 
            // ReceptorRFC
            // 
            this.ReceptorRFC.DataPropertyName = "ReceptorRFC";
            this.ReceptorRFC.FillWeight = 120F;
            this.ReceptorRFC.HeaderText = "RFC";
            this.ReceptorRFC.Name = "ReceptorRFC";
            this.ReceptorRFC.ReadOnly = true;
            this.ReceptorRFC.Width = 120;
            // 
            // ReceptorCURP
            // 
            this.ReceptorCURP.DataPropertyName = "ReceptorCURP";
            this.ReceptorCURP.FillWeight = 120F;
            this.ReceptorCURP.HeaderText = "CURP";
            this.ReceptorCURP.Name = "ReceptorCURP";
            this.ReceptorCURP.ReadOnly = true;
            this.ReceptorCURP.Width = 150;
            // 
            // FechaEmision
            // 
            this.FechaEmision.DataPropertyName = "FechaEmision";
            dataGridViewCellStyle2.Format = "D";
            dataGridViewCellStyle2.NullValue = null;
            this.FechaEmision.DefaultCellStyle = dataGridViewCellStyle2;
            this.FechaEmision.FillWeight = 250F;
            this.FechaEmision.HeaderText = "Fecha de expedición";
            this.FechaEmision.Name = "FechaEmision";
            this.FechaEmision.ReadOnly = true;
            this.FechaEmision.Width = 250;
            // 
            // NumCert
            // 
            this.NumCert.DataPropertyName = "NumCert";
            this.NumCert.HeaderText = "Número de certificado";
            this.NumCert.Name = "NumCert";
            this.NumCert.ReadOnly = true;
            this.NumCert.Width = 200;
            // 
            // CveRetencion
            // 
            this.CveRetencion.DataPropertyName = "CveRetencion";
            this.CveRetencion.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
            this.CveRetencion.HeaderText = "Tipo de retención";
            this.CveRetencion.Name = "CveRetencion";
            this.CveRetencion.ReadOnly = true;
            this.CveRetencion.Width = 300;
            // 
            // DescRetencion
            // 
            this.DescRetencion.DataPropertyName = "DescRetencion";
            this.DescRetencion.HeaderText = "Descripción de la retención";
            this.DescRetencion.Name = "DescRetencion";
            this.DescRetencion.ReadOnly = true;
            this.DescRetencion.Width = 400;
            // 
            // MesIni
            // 
            this.MesIni.DataPropertyName = "MesIni";
            this.MesIni.HeaderText = "Mes Inicial";
            this.MesIni.Name = "MesIni";
            this.MesIni.ReadOnly = true;
            this.MesIni.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.MesIni.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // MesFin
            // 
            this.MesFin.DataPropertyName = "MesFin";
            this.MesFin.HeaderText = "Mes final";
            this.MesFin.Name = "MesFin";
            this.MesFin.ReadOnly = true;
            this.MesFin.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.MesFin.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Ejercicio
            // 
            this.Ejercicio.DataPropertyName = "Ejercicio";
            this.Ejercicio.HeaderText = "Ejercicio";
            this.Ejercicio.Name = "Ejercicio";
            this.Ejercicio.ReadOnly = true;
            this.Ejercicio.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Ejercicio.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // montoTotOperacion
            // 
            this.montoTotOperacion.DataPropertyName = "montoTotOperacion";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle3.Format = "C2";
            dataGridViewCellStyle3.NullValue = null;
            this.montoTotOperacion.DefaultCellStyle = dataGridViewCellStyle3;
            this.montoTotOperacion.HeaderText = "Monto total de la operación";
            this.montoTotOperacion.Name = "montoTotOperacion";
            this.montoTotOperacion.ReadOnly = true;
            // 
            // montoTotGravado
            // 
            this.montoTotGravado.DataPropertyName = "montoTotGravado";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle4.Format = "C2";
            dataGridViewCellStyle4.NullValue = null;
            this.montoTotGravado.DefaultCellStyle = dataGridViewCellStyle4;
            this.montoTotGravado.HeaderText = "Monto total gravado";
            this.montoTotGravado.Name = "montoTotGravado";
            this.montoTotGravado.ReadOnly = true;
            // 
            // montoTotExent
            // 
            this.montoTotExent.DataPropertyName = "montoTotExent";
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle5.Format = "C2";
            dataGridViewCellStyle5.NullValue = null;
            this.montoTotExent.DefaultCellStyle = dataGridViewCellStyle5;
            this.montoTotExent.HeaderText = "Monto total exento";
            this.montoTotExent.Name = "montoTotExent";
            this.montoTotExent.ReadOnly = true;
            // 
            // montoTotRet
            // 
            this.montoTotRet.DataPropertyName = "montoTotRet";
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle6.Format = "C2";
            dataGridViewCellStyle6.NullValue = null;
            this.montoTotRet.DefaultCellStyle = dataGridViewCellStyle6;
            this.montoTotRet.HeaderText = "Monto total retenido";
            this.montoTotRet.Name = "montoTotRet";
            this.montoTotRet.ReadOnly = true;
            // 
            // HasTFD
            // 
            this.HasTFD.DataPropertyName = "HasTFD";
            this.HasTFD.HeaderText = "Timbrado";
            this.HasTFD.Name = "HasTFD";
            this.HasTFD.ReadOnly = true;
            // 
            // HasCFD
            // 
            this.HasCFD.DataPropertyName = "HasCFD";
            this.HasCFD.HeaderText = "CFD Generado";
            this.HasCFD.Name = "HasCFD";
            this.HasCFD.ReadOnly = true;
            // 
            // Cancelado
            // 
            this.Cancelado.HeaderText = "Cancelado";
            this.Cancelado.Name = "Cancelado";
            this.Cancelado.ReadOnly = true;
            // 
            // FechaCancelacion
            // 
            this.FechaCancelacion.HeaderText = "Fecha de cancelación";
            this.FechaCancelacion.Name = "FechaCancelacion";
            this.FechaCancelacion.ReadOnly = true;
            this.FechaCancelacion.Width = 250;
            // 
            // CFDPath
            // 
            this.CFDPath.DataPropertyName = "CFDPath";
            this.CFDPath.HeaderText = "Ubicación del CFD";
            this.CFDPath.Name = "CFDPath";
            this.CFDPath.ReadOnly = true;
            this.CFDPath.Width = 500;
            // 
            // openCFD
            // 
            this.openCFD.HeaderText = "Abrir CFD";
            this.openCFD.Name = "openCFD";
            // 
            // toolStrip1
            // 
            this.toolStrip1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.toolStrip1.AutoSize = false;
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.nuevaConstancia,
            this.modificarConstancia,
            this.eliminarConstancia,
            this.toolStripSeparator1,
            this.actualizarGrid,
            this.enviarCorreo,
            this.exportarConstancia,
            this.toolStripSeparator2,
            this.timbrarConstancia,
            this.cancelarConstancia,
            this.toolStripSeparator3,
            this.lstMes,
            this.lstAnio});
            this.toolStrip1.Location = new System.Drawing.Point(0, 37);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(784, 40);
            this.toolStrip1.TabIndex = 2;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // nuevaConstancia
            // 
            this.nuevaConstancia.Image = ((System.Drawing.Image)(resources.GetObject("nuevaConstancia.Image")));
            this.nuevaConstancia.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.nuevaConstancia.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.nuevaConstancia.Name = "nuevaConstancia";
            this.nuevaConstancia.Size = new System.Drawing.Size(125, 37);
            this.nuevaConstancia.Text = "Nueva constancia";
            this.nuevaConstancia.ToolTipText = "Generar una nueva constancia de retenciones y pagos.";
            this.nuevaConstancia.Click += new System.EventHandler(this.nuevaConstancia_Click);
            // 
            // modificarConstancia
            // 
            this.modificarConstancia.AutoSize = false;
            this.modificarConstancia.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.modificarConstancia.Image = ((System.Drawing.Image)(resources.GetObject("modificarConstancia.Image")));
            this.modificarConstancia.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.modificarConstancia.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.modificarConstancia.Name = "modificarConstancia";
            this.modificarConstancia.Size = new System.Drawing.Size(35, 48);
            this.modificarConstancia.Text = "toolStripButton2";
            this.modificarConstancia.ToolTipText = "Editar una constancia de retenciones y pagos. Para realizar esta opción debe seleccionar una constancia guardada con estatus de borrador.";
            this.modificarConstancia.Click += new System.EventHandler(this.modificarConstancia_Click);
            // 
            // eliminarConstancia
            // 
            this.eliminarConstancia.AutoSize = false;
            this.eliminarConstancia.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.eliminarConstancia.Image = ((System.Drawing.Image)(resources.GetObject("eliminarConstancia.Image")));
            this.eliminarConstancia.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.eliminarConstancia.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.eliminarConstancia.Name = "eliminarConstancia";
            this.eliminarConstancia.Size = new System.Drawing.Size(35, 48);
            this.eliminarConstancia.ToolTipText = "Eliminar una constancia de retenciones y pagos. Al momento de dar clic en esta opción tambien se realizará la cancelación de la misma.";
            this.eliminarConstancia.Click += new System.EventHandler(this.eliminarConstancia_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 40);
            // 
            // actualizarGrid
            // 
            this.actualizarGrid.AutoSize = false;
            this.actualizarGrid.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.actualizarGrid.Image = ((System.Drawing.Image)(resources.GetObject("actualizarGrid.Image")));
            this.actualizarGrid.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.actualizarGrid.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.actualizarGrid.Name = "actualizarGrid";
            this.actualizarGrid.Size = new System.Drawing.Size(35, 48);
            this.actualizarGrid.Text = "toolStripButton4";
            this.actualizarGrid.ToolTipText = "Recargar la información de las constancias de retenciones y pagos.";
            this.actualizarGrid.Click += new System.EventHandler(this.actualizarGrid_Click);
            // 
            // enviarCorreo
            // 
            this.enviarCorreo.AutoSize = false;
            this.enviarCorreo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.enviarCorreo.Image = ((System.Drawing.Image)(resources.GetObject("enviarCorreo.Image")));
            this.enviarCorreo.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.enviarCorreo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.enviarCorreo.Name = "enviarCorreo";
            this.enviarCorreo.Size = new System.Drawing.Size(35, 48);
            this.enviarCorreo.Text = "toolStripButton5";
            this.enviarCorreo.ToolTipText = "Envía la constancia seleccionada por correo electrónico.";
            this.enviarCorreo.Click += new System.EventHandler(this.enviarCorreo_Click);
            // 
            // exportarConstancia
            // 
            this.exportarConstancia.AutoSize = false;
            this.exportarConstancia.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.exportarConstancia.Image = ((System.Drawing.Image)(resources.GetObject("exportarConstancia.Image")));
            this.exportarConstancia.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.exportarConstancia.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.exportarConstancia.Name = "exportarConstancia";
            this.exportarConstancia.Size = new System.Drawing.Size(35, 48);
            this.exportarConstancia.Text = "toolStripButton1";
            this.exportarConstancia.ToolTipText = "Exporta el archivo XML y el PDF de la representación impresa de la constancia de retenciones y pagos.";
            this.exportarConstancia.Click += new System.EventHandler(this.exportarConstancia_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 40);
            // 
            // timbrarConstancia
            // 
            this.timbrarConstancia.AutoSize = false;
            this.timbrarConstancia.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.timbrarConstancia.Image = ((System.Drawing.Image)(resources.GetObject("timbrarConstancia.Image")));
            this.timbrarConstancia.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.timbrarConstancia.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.timbrarConstancia.Name = "timbrarConstancia";
            this.timbrarConstancia.Size = new System.Drawing.Size(35, 48);
            this.timbrarConstancia.Text = "toolStripButton7";
            this.timbrarConstancia.ToolTipText = "Realiza el timbrado del comprobante seleccionado, siempre y cuando este se encuentre guardado con status de borrador.";
            this.timbrarConstancia.Click += new System.EventHandler(this.timbrarConstancia_Click);
            // 
            // cancelarConstancia
            // 
            this.cancelarConstancia.AutoSize = false;
            this.cancelarConstancia.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cancelarConstancia.Image = ((System.Drawing.Image)(resources.GetObject("cancelarConstancia.Image")));
            this.cancelarConstancia.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cancelarConstancia.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cancelarConstancia.Name = "cancelarConstancia";
            this.cancelarConstancia.Size = new System.Drawing.Size(35, 48);
            this.cancelarConstancia.Text = "toolStripButton1";
            this.cancelarConstancia.ToolTipText = "Realiza la cancelación de la constancia de retenciones seleccionada en el listado de constancias.";
            this.cancelarConstancia.Click += new System.EventHandler(this.cancelarConstancia_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 40);
            // 
            // lstMes
            // 
            this.lstMes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.lstMes.Name = "lstMes";
            this.lstMes.Size = new System.Drawing.Size(121, 40);
            this.lstMes.DropDownClosed += new System.EventHandler(this.lstMes_DropDownClosed);
            this.lstMes.SelectedIndexChanged += new System.EventHandler(this.lstAnio_DropDownClosed);
            // 
            // lstAnio
            // 
            this.lstAnio.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.lstAnio.Name = "lstAnio";
            this.lstAnio.Size = new System.Drawing.Size(121, 40);
            this.lstAnio.DropDownClosed += new System.EventHandler(this.lstAnio_DropDownClosed);
            this.lstAnio.SelectedIndexChanged += new System.EventHandler(this.lstAnio_DropDownClosed);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(772, 28);
            this.label1.TabIndex = 3;
            this.label1.Text = "Constancias de retenciones y pagos";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // brwCFDIRetYPagos
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(784, 452);
            this.ControlBox = false;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.dgvRetyPagos);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MinimizeBox = false;
            this.Name = "brwCFDIRetYPagos";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Constancia de retenciones y pagos";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.brwCFDIRetYPagos_Load);
            this.Resize += new System.EventHandler(this.brwCFDIRetYPagos_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.dgvRetyPagos)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.DataGridView dgvRetyPagos;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton nuevaConstancia;
        private System.Windows.Forms.ToolStripButton modificarConstancia;
        private System.Windows.Forms.ToolStripButton eliminarConstancia;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton actualizarGrid;
        private System.Windows.Forms.ToolStripButton enviarCorreo;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton timbrarConstancia;
        private System.Windows.Forms.ToolStripButton exportarConstancia;
        private System.Windows.Forms.ToolStripButton cancelarConstancia;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripComboBox lstMes;
        private System.Windows.Forms.ToolStripComboBox lstAnio;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Sys_PK;
        private System.Windows.Forms.DataGridViewTextBoxColumn Serie;
        private System.Windows.Forms.DataGridViewTextBoxColumn Folio;
        private System.Windows.Forms.DataGridViewTextBoxColumn Receptor;
        private System.Windows.Forms.DataGridViewTextBoxColumn ReceptorRFC;
        private System.Windows.Forms.DataGridViewTextBoxColumn ReceptorCURP;
        private System.Windows.Forms.DataGridViewTextBoxColumn FechaEmision;
        private System.Windows.Forms.DataGridViewTextBoxColumn NumCert;
        private System.Windows.Forms.DataGridViewComboBoxColumn CveRetencion;
        private System.Windows.Forms.DataGridViewTextBoxColumn DescRetencion;
        private System.Windows.Forms.DataGridViewTextBoxColumn MesIni;
        private System.Windows.Forms.DataGridViewTextBoxColumn MesFin;
        private System.Windows.Forms.DataGridViewTextBoxColumn Ejercicio;
        private System.Windows.Forms.DataGridViewTextBoxColumn montoTotOperacion;
        private System.Windows.Forms.DataGridViewTextBoxColumn montoTotGravado;
        private System.Windows.Forms.DataGridViewTextBoxColumn montoTotExent;
        private System.Windows.Forms.DataGridViewTextBoxColumn montoTotRet;
        private System.Windows.Forms.DataGridViewCheckBoxColumn HasTFD;
        private System.Windows.Forms.DataGridViewCheckBoxColumn HasCFD;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Cancelado;
        private System.Windows.Forms.DataGridViewTextBoxColumn FechaCancelacion;
        private System.Windows.Forms.DataGridViewTextBoxColumn CFDPath;
        private System.Windows.Forms.DataGridViewButtonColumn openCFD;
    }
}
