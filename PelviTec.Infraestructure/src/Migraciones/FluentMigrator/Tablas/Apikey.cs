/*
 * Creates table Apikey with nullable Email and Apikey string columns, each up to 500 characters,
 * and declares no primary key.
 */
using FluentMigrator;

namespace PelviTec.Infraestructure.Migraciones.FluentMigrator.Tablas
{
    /// <summary>
    /// Version 5, so the runner applies it after versions 1 and 3.
    /// </summary>
    [Migration(5L)]
    public class Apikey : Migration
    {

        public override void Up()
        {

            if (!Schema.Table("Apikey").Exists())
            {
                Create.Table("Apikey")
                    .WithColumn("Email")
                    .AsString(500)
                    .Nullable()
                    .WithColumn("Apikey")
                    .AsString(500) 
                    .Nullable();
            }

        }

        public override void Down()
        {
            Delete.Table("Apikey");
        }
    }
}
