using System;
using System.Collections.Generic;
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
            OleDbCommand Comando = crearComando("");
            try
            {
                // Las columnas de Campos van primero y sus parámetros en el mismo orden, como lo pide el
                // enlace posicional de OleDb; detrás, los de las columnas Sys_ y la llave.
                string sCampos = "", sValores = "";
                foreach (KeyValuePair<string, object> Campo in Campos)
                {
                    if (PKComplemento != 0 && Equals((object)getValue(Tabla, PKComplemento, Campo.Key), Campo.Value))
                        continue;
                    sCampos += Campo.Key + (PKComplemento == 0 ? ", " : " = ?, ");
                    sValores += "?, ";
                    Comando.Parameters.Add(createParameter(Campo.Key, Campo.Value, Campo.Value is decimal ? OleDbType.Currency : OleDbType.VarChar, Comando));
                }

                DateTime Ahora = DateTime.Now;
                Comando.Parameters.AddWithValue("@Sys_TimeStamp", Ahora);
                if (PKComplemento == 0)
                {
                    GUIDComplemento = Guid.NewGuid().ToString("N").ToUpper();
                    Comando.CommandText = "INSERT INTO " + Tabla + " (" + sCampos + "Sys_TimeStamp, Sys_GUID, Sys_DTCreated, Sys_DTExported, FK_Constancia_Complemento) VALUES (" + sValores + "?, ?, ?, ?, ?);";
                    Comando.Parameters.AddWithValue("@Sys_GUID", GUIDComplemento);
                    Comando.Parameters.AddWithValue("@Sys_DTCreated", Ahora);
                    Comando.Parameters.AddWithValue("@Sys_DTExported", Ahora);
                    Comando.Parameters.AddWithValue("@FK_Constancia_Complemento", PKConstancia);
                }
                else
                {
                    if (sCampos == "")
                        return PKComplemento;
                    Comando.CommandText = "UPDATE " + Tabla + " SET " + sCampos + "Sys_TimeStamp = ? WHERE Sys_PK = ?;";
                    Comando.Parameters.AddWithValue("@Sys_PK", PKComplemento);
                }

                if (Comando.ExecuteNonQuery() != 1)
                    throw new Exception("Error al guardar los datos del complemento.");
                if (PKComplemento == 0)
                    PKComplemento = getValue(Tabla, GUIDComplemento, "Sys_PK");

                Trans.Commit();
                return PKComplemento;
            }
            catch
            {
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
