/*
 * FluentMigrator migration version 2. Up creates the Credencial table, keyed by Email, and Down
 * drops it.
 */
using FluentMigrator;

namespace PelviTec.Infraestructure.Migraciones.FluentMigrator.Tablas
{
    [Migration(2)]
    public class Credencial : Migration
    {
        public override void Up()
        {
            // Makes Up a no-op when the table already exists, so rerunning it does not fail.
            if (!Schema.Table("Credencial").Exists())
            {
                Create.Table("Credencial")
                    .WithColumn("Email").AsString(250).NotNullable().PrimaryKey()
                    .WithColumn("Password").AsString(500).Nullable()
                    .WithColumn("Token").AsString(int.MaxValue).Nullable()
                    .WithColumn("Nombre").AsString(60).Nullable()
                    .WithColumn("Rol").AsString(50).Nullable()
                    .WithColumn("FechaExpiracion").AsDateTime().NotNullable();
            }
        }

        public override void Down()
        {
            Delete.Table("Credencial");
        }
    }
}
