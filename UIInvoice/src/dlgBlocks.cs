/*
 * Edits one document block, made of a series and its last used folio, in a dialog. The caller sets
 * cM, then calls load(pk) for an existing block or addNew(doc) for a new one; both copy
 * cM.connection into block, so cM must be set first. Accept runs save, which runs validate, writes
 * the uppercased series and the folio into block and calls update. Both buttons only hide the
 * form, so the caller can then read buttonOK and block.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data.OleDb;
using EDOInvoice;
using EDAS.eMSAccess;

namespace UIInvoice
{
    public class dlgBlocks : Form
    {
        /// <summary>
        /// Must be assigned before load, addNew or Accept, which use its connection, showMsg and
        /// blockEnUso.
        /// </summary>
        public cMain cM;

        private Button btnCancelar;
        private Button btnAceptar;
        private Label label2;
        private TextBox txtSerie;
        private Label label3;
        private TextBox txtFolioUltimo;

        /// <summary>
        /// The record being edited; load and addNew prepare it and save writes the text boxes back
        /// into it.
        /// </summary>
        public BlockDocumentos block = new BlockDocumentos();

        /// <summary>
        /// Set to true only after a successful save through Accept, and reset to false by Cancel.
        /// </summary>
        public bool buttonOK = false;

        private IContainer components = null;

        public dlgBlocks()
        {
            InitializeComponent();
        }

        /// <summary>
        /// If loading by primary key fails, the message includes block.lastError and the text boxes
        /// are left unchanged. If cM.blockEnUso reports the block as in use, both inputs and Accept
        /// are disabled, so the dialog is read-only and only Cancel closes it.
        /// </summary>
        public bool load(long pk)
        {
            this.block.connection = cM.connection;
            
            if (!block.loadBySys_PK(pk))
            {
                this.cM.showMsg("Error al cargar. " + this.block.lastError, System.Windows.Forms.MessageBoxIcon.Warning);
                return false;
            }
            txtSerie.Text       = this.block.Serie;
            txtFolioUltimo.Text = this.block.FUltimo.ToString();

            if (this.cM.blockEnUso(pk) == true)
            {
                this.txtSerie.Enabled = false;
                this.txtFolioUltimo.Enabled = false;
                this.btnAceptar.Enabled = false;
            }
            return true;
        }
        /// <summary>
        /// Starts a new record tied to document doc. A folio of 0 means numbering starts at 1, as
        /// the validation message explains.
        /// </summary>
        public void addNew(long doc)
        {
            this.block.connection = cM.connection;
            this.block.addNew();
            this.block.Documento = doc;
            this.txtFolioUltimo.Text = "0";

            this.txtSerie.Text = "";
        }


        /// <summary>
        /// Checks run in order: empty series, empty folio, unparsable or negative folio, then a
        /// database lookup for a duplicate series. The first failure shows a message, moves focus
        /// to its field and returns false.
        /// </summary>
        private bool validate()
        {
            if (this.txtSerie.Text.Trim() == "")
            {
                this.cM.showMsg("Escriba una serie para este block.", System.Windows.Forms.MessageBoxIcon.Asterisk);
                txtSerie.Focus();
                return false;
            }

            if (this.txtFolioUltimo.Text.Trim() == "")
            {
                cM.showMsg("Falta el folio último. Si desea iniciar con el folio 1 deje este campo con el valor 0", System.Windows.Forms.MessageBoxIcon.Asterisk);
                txtFolioUltimo.Focus();
                return false;
            }

            // The KeyPress filter lets only digits through, but not pasted text or a number beyond
            // the Int64 range; those get the same message as a negative folio. Zero is accepted.
            long folio;
            if (!long.TryParse(txtFolioUltimo.Text, out folio) || folio < 0)
            {
                cM.showMsg("Folio incorrecto. Debe indicar un número mayor o igual a cero", System.Windows.Forms.MessageBoxIcon.Asterisk);
                txtFolioUltimo.Focus();
                return false;
            }

            BlockDocumentos blockD = new BlockDocumentos();
            blockD.connection = this.cM.connection;


            // A series must be unique per document, but may repeat across documents; the block
            // being edited is not compared with itself. The text is uppercased as save stores it,
            // and quotes are doubled to stay inside the SQL literal.
            if (blockD.load("Serie='" + this.txtSerie.Text.Trim().ToUpper().Replace("'", "''") + "' AND Documento=" + this.block.Documento + " AND Sys_PK<>" + this.block.sys_PK) == true)
            {
                this.cM.showMsg("Serie incorrecta. Ya existe un registo para el documento seleccionado con la misma serie.", System.Windows.Forms.MessageBoxIcon.Asterisk);
                txtSerie.Focus();
                blockD = null;
                return false;
            }
            blockD = null;

            return true;
            
        }

        private bool save()
        {
            if (validate() == false)
                return false;

            // Uppercasing here matches the uppercased text used in the duplicate check.
            block.Serie     = this.txtSerie.Text.Trim().ToUpper();
            // This conversion cannot fail here, because validate already parsed the same text.
            this.block.FUltimo = Convert.ToInt64(this.txtFolioUltimo.Text);


            if (!this.block.update())
            {
                this.cM.showMsg("Error al guardar. " + this.block.lastError, System.Windows.Forms.MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }

        private void dlgBlocks_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Backspace (char 8) always passes, and setting KeyChar to 0 discards the key. A period is
        /// dropped when decs is false, or when the box already contains one. Any key outside digits
        /// and the period is then dropped too. For example, a period typed into the folio box with
        /// decs false is discarded.
        /// </summary>
        private void justNum(object sender, KeyPressEventArgs e, bool decs)
        {
            if (e.KeyChar == (char)8) return;

            //si pies decimal
            if ((decs == false) && ((e.KeyChar.ToString()) == "."))
            {
                e.KeyChar = (char)0;
            }

            if (e.KeyChar.ToString() == ".")
            {
                if (((TextBox)sender).Text.Contains("."))
                {
                    e.KeyChar = (char)0;
                }
            }

            string valid = ".0123456789";
            if (!valid.Contains(e.KeyChar.ToString()))
            {
                e.KeyChar = (char)0;
            }
        }

        private void txtFolioUltimo_KeyPress(object sender, KeyPressEventArgs e)
        {
            justNum(sender, e, false);
        }

        /// <summary>
        /// Accepts only the letters A–Z and Ñ, in either case, plus backspace. Lowercase keys stay
        /// lowercase in the box until save uppercases them. Digits, spaces and hyphens are
        /// rejected.
        /// </summary>
        private void txtSerie_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)8) return;

            //todo mayusculas

            string valid = "ABCDEFGHIJKLMNÑOPQRSTUVWXYZ";
            if (!valid.Contains(e.KeyChar.ToString().ToUpper()))
            {
                e.KeyChar = (char)0;
            }
        }

        private void btnCancelar_Click(object sender, EventArgs e)
        {
            this.buttonOK = false;
            this.Hide();
        }

        private void btnAceptar_Click(object sender, EventArgs e)
        {
            // A failed save leaves the dialog open so the user can correct the input.
            if (save() == false)
                return;

            this.buttonOK = true;
            this.Hide();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The series box is limited to 10 characters, and the folio box starts at "0".
        /// </summary>
        private void InitializeComponent()
        {
            this.btnCancelar = new Button();
            this.btnAceptar = new Button();
            this.label2 = new Label();
            this.txtSerie = new TextBox();
            this.label3 = new Label();
            this.txtFolioUltimo = new TextBox();
            this.SuspendLayout();
            // 
            // btnCancelar
            // 
            this.btnCancelar.DialogResult = DialogResult.Cancel;
            this.btnCancelar.Location = new Point(158, 94);
            this.btnCancelar.Name = "btnCancelar";
            this.btnCancelar.Size = new Size(75, 23);
            this.btnCancelar.TabIndex = 12;
            this.btnCancelar.Text = "&Cancelar";
            this.btnCancelar.UseVisualStyleBackColor = true;
            this.btnCancelar.Click += new EventHandler(this.btnCancelar_Click);
            // 
            // btnAceptar
            // 
            this.btnAceptar.Location = new Point(77, 94);
            this.btnAceptar.Name = "btnAceptar";
            this.btnAceptar.Size = new Size(75, 23);
            this.btnAceptar.TabIndex = 11;
            this.btnAceptar.Text = "&Aceptar";
            this.btnAceptar.UseVisualStyleBackColor = true;
            this.btnAceptar.Click += new EventHandler(this.btnAceptar_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new Point(15, 24);
            this.label2.Name = "label2";
            this.label2.Size = new Size(36, 13);
            this.label2.TabIndex = 13;
            this.label2.Text = "Serie";
            // 
            // txtSerie
            // 
            this.txtSerie.Location = new Point(86, 21);
            this.txtSerie.MaxLength = 10;
            this.txtSerie.Name = "txtSerie";
            this.txtSerie.Size = new Size(153, 20);
            this.txtSerie.TabIndex = 14;
            this.txtSerie.KeyPress += new KeyPressEventHandler(this.txtSerie_KeyPress);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new Point(15, 50);
            this.label3.Name = "label3";
            this.label3.Size = new Size(75, 13);
            this.label3.TabIndex = 13;
            this.label3.Text = "Folio último:";
            // 
            // txtFolioUltimo
            // 
            this.txtFolioUltimo.Location = new Point(86, 47);
            this.txtFolioUltimo.Name = "txtFolioUltimo";
            this.txtFolioUltimo.Size = new Size(81, 20);
            this.txtFolioUltimo.TabIndex = 14;
            this.txtFolioUltimo.Text = "0";
            this.txtFolioUltimo.TextAlign = HorizontalAlignment.Right;
            this.txtFolioUltimo.KeyPress += new KeyPressEventHandler(this.txtFolioUltimo_KeyPress);
            // 
            // dlgBlocks
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(245, 126);
            this.Controls.Add(this.txtFolioUltimo);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtSerie);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnCancelar);
            this.Controls.Add(this.btnAceptar);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "dlgBlocks";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Block de documento";
            this.Load += new EventHandler(this.dlgBlocks_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
