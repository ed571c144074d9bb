/*
 * Checks the EDOInvoice entity classes against the database of a fresh copy of the sample company,
 * which each test opens through Sample.Open(Sample.NewCompany()), so rows written in one test do
 * not reach another. Each entity gets its connection, and optionally a transaction, set before
 * use. A row is then started with addNew or read with loadBySys_PK or load, changed through its
 * properties or field(), and written with update or removed with delete. A call that fails returns
 * false and leaves the reason in lastError, which the asserts print.
 */
using System;
using System.Data.OleDb;
using System.Text.RegularExpressions;
using EDOInvoice;
using Xunit;

namespace FactuDesk.Tests.Entities
{
    /// <summary>The rules of the EDOInvoice entities that the invoicing jobs rest on, on the sample company.</summary>
    public class EntityTests
    {
        /// <summary>
        /// Builds an unsaved ut_CFD on the given connection; nothing reaches the table until
        /// update. The seal text carries the sale number so the rows can be told apart, for example
        /// venta 20 gives "sello20", which the load by where-clause below checks.
        /// </summary>
        private static ut_CFD NewCfd(OleDbConnection cnn, long venta)
        {
            var cfd = new ut_CFD { connection = cnn };
            cfd.addNew();
            cfd.uf_IVenta = venta;
            cfd.uf_Tipo = 3;
            cfd.uf_SelloDigital = "sello" + venta;
            return cfd;
        }

        [Fact]
        public void NewRowGetsKeyAndGuid_LoadsBack_UpdateAndDeleteTouchOnlyThatRow()
        {
            using (var cnn = Sample.Open(Sample.NewCompany()))
            {
                ut_CFD a = NewCfd(cnn, 10), b = NewCfd(cnn, 20);
                Assert.True(a.update(), a.lastError);
                Assert.True(b.update(), b.lastError);
                // b is saved after a, so its key must be the larger one; both must be positive.
                Assert.True(a.sys_PK > 0 && b.sys_PK > a.sys_PK);
                // The GUID is 32 uppercase hex digits with no dashes, and each new row gets its
                // own.
                Assert.Matches("^[0-9A-F]{32}$", a.sys_GUID);
                Assert.NotEqual(a.sys_GUID, b.sys_GUID);

                // The stamp data as timbrar stores it: text, date and the CBB image.
                var stamp = new DateTime(2014, 3, 5, 10, 20, 30);
                // a already has a key, so the update below rewrites its row; b is left untouched,
                // as the load of b further down shows with its null folio.
                a.uf_FolioSAT = "UUID-A";
                a.uf_FechaHoraCerSAT = stamp;
                // The bytes include 0 and 255, so a binary column that stopped at a zero byte or
                // changed a high byte would fail the comparison on reload.
                a.uf_CBB = new byte[] { 1, 2, 3, 0, 255 };
                Assert.True(a.update(), a.lastError);

                var byKey = new ut_CFD { connection = cnn };
                Assert.True(byKey.loadBySys_PK(a.sys_PK), byKey.lastError);
                Assert.Equal(a.sys_GUID, byKey.sys_GUID);
                Assert.Equal(10, byKey.uf_IVenta);
                Assert.Equal(3, byKey.uf_Tipo);
                Assert.Equal("UUID-A", byKey.uf_FolioSAT);
                // DateTime equality compares ticks, so the stored stamp must keep its seconds.
                Assert.Equal(stamp, byKey.uf_FechaHoraCerSAT);
                Assert.Equal(new byte[] { 1, 2, 3, 0, 255 }, byKey.uf_CBB);

                var byWhere = new ut_CFD { connection = cnn };
                // load takes the text of a SQL where-clause; uf_IVenta=20 matches only b.
                Assert.True(byWhere.load("uf_IVenta=20"), byWhere.lastError);
                Assert.Equal(b.sys_PK, byWhere.sys_PK);
                Assert.Null(byWhere.uf_FolioSAT);
                Assert.Equal("sello20", byWhere.uf_SelloDigital);

                // delete takes the key. After it, loading that key returns false while b's row is
                // still counted once.
                Assert.True(a.delete(a.sys_PK));
                Assert.False(new ut_CFD { connection = cnn }.loadBySys_PK(a.sys_PK));
                Assert.Equal(1L, Convert.ToInt64(Sample.Scalar(cnn, "SELECT COUNT(*) FROM ut_CFD WHERE Sys_PK=" + b.sys_PK)));
            }
        }

        [Fact]
        public void AddedFieldIsLoadedAndSaved_OneWithoutColumnIsKeptInMemoryOnly()
        {
            using (var cnn = Sample.Open(Sample.NewCompany()))
            {
                var doc = new Comprobante { connection = cnn };
                doc.addNew();
                doc.Documento = 1;
                doc.Status = 1;
                doc.Subtotal = 100.5;
                Assert.True(doc.update(), doc.lastError);

                // As CancelarComprobante does: the field is added before the load, set, then saved.
                var c = new Comprobante { connection = cnn };
                // Both fields are added before the load, as in the cancel job. FechaCancelacion
                // has a column, so the load gives it null and update stores the date. oTmpProducto
                // holds an object and lives only on this instance.
                c.addField("FechaCancelacion", OleDbType.DBTimeStamp, 0, null, false);
                c.addField("oTmpProducto", OleDbType.BigInt, 0, new Producto(), false);
                Assert.True(c.loadBySys_PK(doc.sys_PK), c.lastError);
                Assert.Null(c.field("FechaCancelacion").value);
                Assert.Equal(100.5, c.Subtotal);
                var when = new DateTime(2015, 1, 2, 3, 4, 5);
                c.field("FechaCancelacion").value = when;
                c.Status = 99;
                Assert.True(c.update(), c.lastError);
                // The in-memory object value is still in place after update.
                Assert.IsType<Producto>(c.field("oTmpProducto").value);

                var back = new Comprobante { connection = cnn };
                Assert.True(back.loadBySys_PK(doc.sys_PK));
                Assert.Equal(99, back.Status);
                Assert.Equal(when, Convert.ToDateTime(back.field("FechaCancelacion").value));
                // A new instance that never added oTmpProducto gets null for it from field().
                Assert.Null(back.field("oTmpProducto"));
            }
        }

        [Fact]
        public void RowSavedInRolledBackTransactionIsGone_MissingRowGivesFalseAndLastError_YesNoIsBool()
        {
            using (var cnn = Sample.Open(Sample.NewCompany()))
            {
                // The entity joins the transaction through its transaction property. After the
                // rollback the row is gone even though update had already returned a key, so the
                // count by its GUID is 0.
                OleDbTransaction tran = cnn.BeginTransaction();
                ut_CFD cfd = NewCfd(cnn, 30);
                cfd.transaction = tran;
                Assert.True(cfd.update(), cfd.lastError);
                Assert.True(cfd.sys_PK > 0);
                tran.Rollback();
                Assert.Equal(0L, Convert.ToInt64(Sample.Scalar(cnn, "SELECT COUNT(*) FROM ut_CFD WHERE Sys_GUID='" + cfd.sys_GUID + "'")));

                var missing = new BlockDocumentos { connection = cnn };
                // A missing key gives false with a non-empty lastError rather than an exception;
                // load with a where-clause that matches nothing behaves the same.
                Assert.False(missing.loadBySys_PK(99999));
                Assert.NotEqual("", missing.lastError);
                var none = new Estado { connection = cnn };
                Assert.False(none.load("IPais=99999"));
                Assert.NotEqual("", none.lastError);

                // A Yes/No column reads back as a bool (the sample emitter issues from its fiscal address).
                var emisor = new Emisor { connection = cnn };
                // Sys_PK 1 is the sample emitter, whose Yes/No column must come back as true.
                Assert.True(emisor.loadBySys_PK(1), emisor.lastError);
                Assert.True(emisor.DFiscalComoDExpedicion);
            }
        }
    }
}
