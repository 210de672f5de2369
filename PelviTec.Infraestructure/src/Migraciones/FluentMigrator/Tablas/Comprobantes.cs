/*
 * Defines migration version 1, which creates table ComprobanteMetadata keyed by a 37-character
 * string, with UUID and Version required and every other column nullable. Up skips creation when
 * the table already exists, and Down drops it.
 */
using FluentMigrator;

namespace PelviTec.Infraestructure.Migraciones.FluentMigrator.Tablas
{
    /// <summary>
    /// This is the lowest version among these migrations, so the runner applies it first when it
    /// runs all pending migrations upward.
    /// </summary>
    [Migration(1L)]
    public class Comprobantes : Migration
    {

        public override void Up()
        {

            // The existence check lets Up succeed on a database that already has the table; the
            // runner then records version 1 as applied without changing the existing columns.
            if (!Schema.Table("ComprobanteMetadata").Exists())
            {
                // Total as decimal(15, 6) holds 15 digits with 6 after the point, so the largest
                // value is 999999999.999999. FechaEmision is the only column declared DateTime2
                // while the other dates use DateTime, so each database generator may map them to
                // different types. Path columns come in two groups of three, Amazon and Storage,
                // each up to 500 characters.
                Create.Table("ComprobanteMetadata")
                    .WithColumn("IdComprobanteMetadata")
                    .AsString(37)
                    .NotNullable()
                    .PrimaryKey()
                    .WithColumn("UUID")
                    .AsString(36)
                    .NotNullable()
                    .WithColumn("Version")
                    .AsString(3)
                    .NotNullable()
                    .WithColumn("Movimiento")
                    .AsString(50)
                    .Nullable()                    
                    .WithColumn("RFCEmisor")
                    .AsString(13)
                    .Nullable().WithColumn("RazonSocialEmisor")
                    .AsString(5000)
                    .Nullable()
                    .WithColumn("RFCReceptor")
                    .AsString(13)
                    .Nullable()
                    .WithColumn("RazonSocialReceptor")
                    .AsString(5000)
                    .Nullable()
                    .WithColumn("FechaEmision")
                    .AsDateTime2()
                    .Nullable()
                    .WithColumn("FechaCertificacion")
                    .AsDateTime()
                    .Nullable()
                    .WithColumn("TipoComprobante")
                    .AsString(45)
                    .Nullable()
                    .WithColumn("Serie")
                    .AsString(25)
                    .Nullable()
                    .WithColumn("Folio")
                    .AsString(40)
                    .Nullable()                    
                    .WithColumn("Total")
                    .AsDecimal(15, 6)
                    .Nullable()
                    .WithColumn("Estatus")
                    .AsString(30)
                    .Nullable()
                    .WithColumn("Metadata")
                    .AsBoolean()
                    .Nullable()
                    .WithColumn("FechaCancelacion")
                    .AsDateTime()
                    .Nullable()
                    .WithColumn("PathXMLAmazon")
                    .AsString(500)
                    .Nullable()
                    .WithColumn("PathPDFAmazon")
                    .AsString(500)
                    .Nullable()
                    .WithColumn("PathPDFAcuseAmazon")
                    .AsString(500)
                    .Nullable()
                    .WithColumn("PathXMLStorage")
                    .AsString(500)
                    .Nullable()
                    .WithColumn("PathPDFStorage")
                    .AsString(500)
                    .Nullable()                    
                    .WithColumn("PathPDFAcuseStorage")
                    .AsString(500)
                    .Nullable()
                    .WithColumn("FechaCreacion")
                    .AsDateTime()
                    .Nullable();
            }

        }

        public override void Down()
        {
            // The drop has no existence check, so it also removes a table that existed before Up
            // and that Up left untouched.
            Delete.Table("ComprobanteMetadata");
        }
    }
}
