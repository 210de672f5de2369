/*
 * Defines migration version 3, which creates table Consultas keyed by a required 37-character
 * string, with nullable start, end and requested dates, a user of up to 45 characters and a status
 * of up to 25.
 */
using FluentMigrator;

namespace PelviTec.Infraestructure.Migraciones.FluentMigrator.Tablas
{
    [Migration(3L)]
    public class Consultas : Migration
    {

        public override void Up()
        {

            // Skipped when Consultas already exists, so the runner still records version 3 but
            // leaves the existing columns as they are.
            if (!Schema.Table("Consultas").Exists())
            {
                Create.Table("Consultas")
                    .WithColumn("IdConsulta")
                    .AsString(37)
                    .NotNullable()
                    .PrimaryKey()
                    .WithColumn("FechaInicial")
                    .AsDateTime()
                    .Nullable()
                    .WithColumn("FechaFinal")
                    .AsDateTime()
                    .Nullable()
                    .WithColumn("Usuario")
                    .AsString(45)
                    .Nullable()
                    .WithColumn("TipoEstatusConsulta")
                    .AsString(25)
                    .Nullable()
                    .WithColumn("FechaSolicitado")
                    .AsDateTime()
                    .Nullable()
                    ;
            }

        }

        public override void Down()
        {
            Delete.Table("Consultas");
        }
    }
}
