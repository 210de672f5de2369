/*
 * FluentMigrator migration version 4. Up creates the Empresa table only when it is absent, with no
 * primary key and both columns nullable, and Down drops it.
 */
using FluentMigrator;

namespace PelviTec.Infraestructure.Migraciones.FluentMigrator.Tablas
{
    [Migration(4)]
    public class Empresa : Migration
    {
        public override void Up()
        {
            if (!Schema.Table("Empresa").Exists())
            {
                Create.Table("Empresa")
                    .WithColumn("RFC").AsString(13).Nullable()
                    .WithColumn("RazonSocial").AsString(500).Nullable();
            }
        }

        public override void Down()
        {
            Delete.Table("Empresa");
        }
    }
}
