/*
 * Checks the core rules: validator messages and their order, round-trip encryption of secrets,
 * parsing of the database type name, building a connection for each database type, and how the
 * query-period factory picks its date range from completed queries. The last test writes queries
 * through ConsultaService with the same SQLite configuration the factory is built from, so the
 * factory reads what the test stored.
 */
using MySql.Data.MySqlClient;
using PelviTec.Common.BaseDatos;
using PelviTec.Common.Enumeradores;
using PelviTec.Common.Model;
using PelviTec.Common.Model.Configuraciones;
using PelviTec.Common.Model.Parametros.ConexionBaseDatos;
using PelviTec.Common.Seguridad;
using PelviTec.Core.Fabricas.Manejadores;
using PelviTec.Core.Servicios.Persistencia;
using PelviTec.Core.Validaciones;
using System;
using System.Data.SQLite;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace PelviTec.Tests
{
    public class ReglasTests
    {
        [Fact]
        public void LasValidacionesDanSusMensajes()
        {
            var credencial = new CredencialAuthValidacion().Validate(new CredencialModel { Email = "no-es-correo", Password = "" });
            // Assert.Equal on sequences also compares order, so the password message must come
            // before the email one.
            Assert.Equal(new[] { "La contraseña es requerida", "El Usuario (Email) debe ser un correo valido" }, credencial.Errors.Select(e => e.ErrorMessage));
            Assert.True(new CredencialAuthValidacion().Validate(new CredencialModel { Email = "uno@example.com", Password = "x" }).IsValid);

            var proxy = new ValidacionProxy().Validate(new Proxy { Host = "", Port = -1 });
            Assert.Equal(new[] { " debe tener números", "El host es requerido" }, proxy.Errors.Select(e => e.ErrorMessage));
        }

        [Fact]
        public void EncryptAESDescifraLoQueCifra()
        {
            string cifrado = EncryptAES.EncryptKey("contraseña;segura");
            // Encrypting the same text twice gives different results, so ciphertexts cannot be
            // compared to check whether two secrets are equal; only decryption recovers them.
            Assert.NotEqual(cifrado, EncryptAES.EncryptKey("contraseña;segura"));
            Assert.Equal("contraseña;segura", EncryptAES.DecryptKey(cifrado));
            // A blank input decrypts to an empty string instead of throwing.
            Assert.Equal("", EncryptAES.DecryptKey(" "));
        }

        [Fact]
        public void TipoDBSeLeeDelTextoDeLaConfiguracion()
        {
            // Both the static call and the extension-method form are checked.
            Assert.Equal(new[] { TipoDB.Sqlite, TipoDB.Mysql, TipoDB.SqlServer }, new[] { TipoDBParse.TipoDBParseStringToObject("Sqlite"), "Mysql".TipoDBParseStringToObject(), "SqlServer".TipoDBParseStringToObject() });
            // An unknown name throws a plain Exception with this exact message.
            Assert.Equal("Tipo de base de datos no permitida.", Assert.Throws<Exception>(() => "Oracle".TipoDBParseStringToObject()).Message);
        }

        [Fact]
        public void LaConexionCorrespondeAlTipoDeBaseDeDatos()
        {
            // The password is stored encrypted and contains ';' and '=', which delimit connection
            // strings. The builders below must decrypt it and quote it, or parsing it back would
            // not give the plain text.
            var parametros = new ParametrosDBConexion { DataSource = "servidor", Puerto = "3306", BaseDatos = "alsaza", Usuario = "usuario", Password = EncryptAES.EncryptKey("s3;cr=to"), PathSqlite = "/datos" };

            var sqlite = DBConexion.getIDbConnection(TipoDB.Sqlite, parametros);
            Assert.IsType<SQLiteConnection>(sqlite);
            // The folder and file name are joined with a backslash whatever separator the folder
            // uses, and AlsaZa.db is the default file.
            Assert.StartsWith(@"Data Source=/datos\AlsaZa.db;", sqlite.ConnectionString);
            Assert.StartsWith(@"Data Source=/datos\Otra.db;", CadenaConexionBD.ConnectionStringSqlite("/datos", "Otra.db"));

            var mysql = new MySqlConnectionStringBuilder(CadenaConexionBD.ConnectionStringMysql(parametros));
            Assert.IsType<MySqlConnection>(DBConexion.getIDbConnection(TipoDB.Mysql, parametros));
            // MySqlConnectionStringBuilder exposes Port as uint, so the expected value must be
            // 3306u; a boxed int 3306 would not be equal.
            Assert.Equal(new object[] { "servidor", 3306u, "alsaza", "usuario", "s3;cr=to" }, new object[] { mysql.Server, mysql.Port, mysql.Database, mysql.UserID, mysql.Password });

            var sqlServer = DBConexion.getIDbConnection(TipoDB.SqlServer, parametros);
            Assert.IsType<SqlConnection>(sqlServer);
            Assert.Equal("s3;cr=to", new SqlConnectionStringBuilder(sqlServer.ConnectionString).Password);

            // A value outside the enum's members throws.
            Assert.Throws<Exception>(() => DBConexion.getIDbConnection((TipoDB)7, parametros));
        }

        [Fact]
        public async Task ElPeriodoDependeDeLaUltimaConsultaCompletada()
        {
            var configuracion = Entorno.ConfiguracionSqlite();
            var fabrica = new ParametrosConsultaComprobantesFactory(configuracion);
            var sinConsulta = await fabrica.newParametrosConsultaComprobanteAsync();
            // With no completed query, the period is the configured start and end.
            Assert.Equal(new[] { configuracion.Tarea.FechaInicio, configuracion.Tarea.FechaFinal }, new[] { sinConsulta.FechaInicial, sinConsulta.FechaFinal });

            var consultas = new ConsultaService(configuracion);
            await consultas.addAsync(new ConsultaModel { IdConsulta = "c", FechaSolicitado = DateTime.Now.AddHours(-5) });
            await consultas.updateTipoEstatusConsultaAsync("c", TipoEstatusConsulta.COMPLETADO);
            var reciente = await fabrica.newParametrosConsultaComprobanteAsync();
            // After a query completed 5 hours ago, the start is today minus 3 days at midnight and
            // the end is the current time. The "s" format compares only down to seconds.
            Assert.Equal(DateTime.Today.AddDays(-3).ToString("s"), reciente.FechaInicial.ToString("s"));
            Assert.True((DateTime.Now - reciente.FechaFinal).TotalMinutes < 1);

            await consultas.addAsync(new ConsultaModel { IdConsulta = "antigua", FechaSolicitado = DateTime.Now.AddDays(-10) });
            await consultas.updateTipoEstatusConsultaAsync("antigua", TipoEstatusConsulta.COMPLETADO);
            var antigua = await fabrica.newParametrosConsultaComprobanteAsync();
            // Once an older completed query exists, the start moves to three days before that
            // query's day (10 + 3 = 13 days back). The "d" format compares only the date.
            Assert.Equal(DateTime.Today.AddDays(-13).ToString("d"), antigua.FechaInicial.ToString("d"));
        }
    }
}
