namespace CFDViewer
{
    public partial class dlgDetalles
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

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.lvwConceptos = new System.Windows.Forms.ListView();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblEmisor = new System.Windows.Forms.Label();
            this.lblCliente = new System.Windows.Forms.Label();
            this.lblSubtotal = new System.Windows.Forms.Label();
            this.lblFolio = new System.Windows.Forms.Label();
            this.lblDetalles = new System.Windows.Forms.Label();
            this.lblDescuento = new System.Windows.Forms.Label();
            this.lblIVA = new System.Windows.Forms.Label();
            this.lblRetISR = new System.Windows.Forms.Label();
            this.lblRetIVA = new System.Windows.Forms.Label();
            this.lblTotal = new System.Windows.Forms.Label();
            this.lblFecha = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lvwConceptos
            // 
            this.lvwConceptos.FullRowSelect = true;
            this.lvwConceptos.GridLines = true;
            this.lvwConceptos.Location = new System.Drawing.Point(15, 89);
            this.lvwConceptos.MultiSelect = false;
            this.lvwConceptos.Name = "lvwConceptos";
            this.lvwConceptos.Size = new System.Drawing.Size(571, 193);
            this.lvwConceptos.TabIndex = 0;
            this.lvwConceptos.UseCompatibleStateImageBehavior = false;
            this.lvwConceptos.View = System.Windows.Forms.View.Details;
            // 
            // btnCancel
            //
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(221, 392);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(156, 27);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "&Cerrar";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblEmisor
            //
            this.lblEmisor.AutoSize = true;
            this.lblEmisor.Location = new System.Drawing.Point(12, 13);
            this.lblEmisor.Name = "lblEmisor";
            this.lblEmisor.Size = new System.Drawing.Size(38, 13);
            this.lblEmisor.TabIndex = 2;
            this.lblEmisor.Text = "Emisor";
            // 
            // lblCliente
            //
            this.lblCliente.AutoSize = true;
            this.lblCliente.Location = new System.Drawing.Point(12, 35);
            this.lblCliente.Name = "lblCliente";
            this.lblCliente.Size = new System.Drawing.Size(39, 13);
            this.lblCliente.TabIndex = 2;
            this.lblCliente.Text = "Cliente";
            // 
            // lblSubtotal
            //
            this.lblSubtotal.Location = new System.Drawing.Point(373, 287);
            this.lblSubtotal.Name = "lblSubtotal";
            this.lblSubtotal.Size = new System.Drawing.Size(213, 21);
            this.lblSubtotal.TabIndex = 2;
            this.lblSubtotal.Text = "Subtotal";
            this.lblSubtotal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblFolio
            //
            this.lblFolio.AutoSize = true;
            this.lblFolio.Location = new System.Drawing.Point(182, 55);
            this.lblFolio.Name = "lblFolio";
            this.lblFolio.Size = new System.Drawing.Size(29, 13);
            this.lblFolio.TabIndex = 2;
            this.lblFolio.Text = "Folio";
            // 
            // lblDetalles
            //
            this.lblDetalles.BackColor = System.Drawing.Color.DarkGray;
            this.lblDetalles.Location = new System.Drawing.Point(15, 74);
            this.lblDetalles.Name = "lblDetalles";
            this.lblDetalles.Size = new System.Drawing.Size(568, 13);
            this.lblDetalles.TabIndex = 2;
            this.lblDetalles.Text = "Conceptos:";
            // 
            // lblDescuento
            //
            this.lblDescuento.Location = new System.Drawing.Point(373, 308);
            this.lblDescuento.Name = "lblDescuento";
            this.lblDescuento.Size = new System.Drawing.Size(213, 13);
            this.lblDescuento.TabIndex = 2;
            this.lblDescuento.Text = "Descuento";
            this.lblDescuento.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblIVA
            //
            this.lblIVA.Location = new System.Drawing.Point(373, 329);
            this.lblIVA.Name = "lblIVA";
            this.lblIVA.Size = new System.Drawing.Size(213, 13);
            this.lblIVA.TabIndex = 2;
            this.lblIVA.Text = "IVA";
            this.lblIVA.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblRetISR
            //
            this.lblRetISR.Location = new System.Drawing.Point(373, 350);
            this.lblRetISR.Name = "lblRetISR";
            this.lblRetISR.Size = new System.Drawing.Size(213, 13);
            this.lblRetISR.TabIndex = 2;
            this.lblRetISR.Text = "Retención ISR";
            this.lblRetISR.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblRetIVA
            //
            this.lblRetIVA.Location = new System.Drawing.Point(373, 371);
            this.lblRetIVA.Name = "lblRetIVA";
            this.lblRetIVA.Size = new System.Drawing.Size(213, 13);
            this.lblRetIVA.TabIndex = 2;
            this.lblRetIVA.Text = "Rentención IVA";
            this.lblRetIVA.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblTotal
            //
            this.lblTotal.Location = new System.Drawing.Point(396, 392);
            this.lblTotal.Name = "lblTotal";
            this.lblTotal.Size = new System.Drawing.Size(190, 13);
            this.lblTotal.TabIndex = 2;
            this.lblTotal.Text = "Total";
            this.lblTotal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblFecha
            //
            this.lblFecha.AutoSize = true;
            this.lblFecha.Location = new System.Drawing.Point(12, 55);
            this.lblFecha.Name = "lblFecha";
            this.lblFecha.Size = new System.Drawing.Size(37, 13);
            this.lblFecha.TabIndex = 2;
            this.lblFecha.Text = "Fecha";
            // 
            // dlgDetalles
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(595, 427);
            this.Controls.Add(this.lblDetalles);
            this.Controls.Add(this.lblFolio);
            this.Controls.Add(this.lblTotal);
            this.Controls.Add(this.lblRetIVA);
            this.Controls.Add(this.lblRetISR);
            this.Controls.Add(this.lblIVA);
            this.Controls.Add(this.lblDescuento);
            this.Controls.Add(this.lblSubtotal);
            this.Controls.Add(this.lblFecha);
            this.Controls.Add(this.lblCliente);
            this.Controls.Add(this.lblEmisor);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.lvwConceptos);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "dlgDetalles";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Detalles del comprobante";
            this.Load += new System.EventHandler(this.dlgDetalles_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private System.Windows.Forms.ListView lvwConceptos;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lblEmisor;
        private System.Windows.Forms.Label lblCliente;
        private System.Windows.Forms.Label lblSubtotal;
        private System.Windows.Forms.Label lblFolio;
        private System.Windows.Forms.Label lblDetalles;
        private System.Windows.Forms.Label lblDescuento;
        private System.Windows.Forms.Label lblIVA;
        private System.Windows.Forms.Label lblRetISR;
        private System.Windows.Forms.Label lblRetIVA;
        private System.Windows.Forms.Label lblTotal;
        private System.Windows.Forms.Label lblFecha;
    }
}
