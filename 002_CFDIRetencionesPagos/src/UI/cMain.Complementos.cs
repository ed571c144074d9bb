using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;

namespace CFDIRetencionesPagos.UI
{
    /// <summary>
    /// Guardado de los complementos de una constancia en sus tablas ut_crpc_&lt;Nombre&gt;, para las ventanas
    /// de captura que lo piden con sus campos.
    /// </summary>
    public partial class cMain
    {
        /// <summary>
        /// Guarda, en una transacción sobre Trans, el registro del complemento de la constancia PKConstancia
        /// en la tabla: si PKComplemento es 0 lo inserta con un Sys_GUID nuevo (queda en GUIDComplemento) y lee
        /// su llave por él; si no, escribe solo las columnas de Campos cuyo valor guardado difiere del
        /// capturado. Los decimal van como Currency y lo demás como VarChar. Devuelve la llave del registro;
        /// si falla, deshace la transacción y deja pasar la excepción. Trans queda en null al terminar.
        /// </summary>
        public long guardarComplemento(string Tabla, long PKConstancia, Dictionary<string, object> Campos, long PKComplemento, ref string GUIDComplemento)
        {
            Trans = Conexion.BeginTransaction();
            OleDbCommand Comando = Conexion.CreateCommand();
            Comando.Transaction = Trans;
            Comando.CommandType = CommandType.Text;
            Comando.CommandTimeout = 360;
            string DateNow = DateTime.Now.ToString("#yyyy/MM/dd HH:mm:ss#");

            try
            {
                // Las columnas y los parámetros salen de Campos en el mismo orden, como lo pide el
                // enlace posicional de OleDb.
                string sCampos = "", sValores = "";
                if (PKComplemento == 0)
                {
                    GUIDComplemento = Guid.NewGuid().ToString().ToUpper().Replace("-", "");
                    foreach (KeyValuePair<string, object> Campo in Campos)
                    {
                        sCampos += ", " + Campo.Key;
                        sValores += ", @" + Campo.Key;
                        Comando.Parameters.Add(createParameter(Campo.Key, Campo.Value, Campo.Value is decimal ? OleDbType.Currency : OleDbType.VarChar, Comando));
                    }
                    Comando.CommandText = string.Format("INSERT INTO {5} (Sys_TimeStamp, Sys_GUID, Sys_DTCreated, Sys_DTExported{3}, FK_Constancia_Complemento) VALUES ({0}, '{2}', {0}, {0}{4}, {1});", DateNow, PKConstancia, GUIDComplemento, sCampos, sValores, Tabla);
                }
                else
                {
                    // Solo se escriben las columnas cuyo valor guardado difiere del capturado.
                    foreach (KeyValuePair<string, object> Campo in Campos)
                    {
                        if (Equals((object)getValue(Tabla, PKComplemento, Campo.Key), Campo.Value))
                            continue;
                        sCampos += ", " + Campo.Key + " = @" + Campo.Key;
                        Comando.Parameters.Add(createParameter(Campo.Key, Campo.Value, Campo.Value is decimal ? OleDbType.Currency : OleDbType.VarChar, Comando));
                    }
                    if (sCampos == "")
                        return PKComplemento;
                    Comando.CommandText = "UPDATE " + Tabla + " SET Sys_TimeStamp = " + DateNow + sCampos + " WHERE Sys_PK = " + PKComplemento + ";";
                }

                if (Comando.ExecuteNonQuery() != 1)
                    throw new Exception("Error al guardar los datos del complemento.");
                if (PKComplemento <= 0)
                    PKComplemento = getValue(Tabla, GUIDComplemento, "Sys_PK");

                Trans.Commit();
                return PKComplemento;
            }
            catch
            {
                if (Trans != null)
                    Trans.Rollback();
                throw;
            }
            finally
            {
                Comando.Dispose();
                Trans.Dispose();
                Trans = null;
            }
        }
    }
}
