/*
 * Maps the Servidor and Usuario classes to PostgreSQL tables through Entity Framework Core's
 * Npgsql provider; by convention each table takes its DbSet property's name.
 */
using CloudManager.Models;
using Microsoft.EntityFrameworkCore;
using System.Configuration;

namespace CloudManager.Data
{
    public class CloudMDbContext : DbContext
    {
        public DbSet<Servidor> Servidor { get; set; }
        public DbSet<Usuario> Usuario { get; set; }

        // Cadena de conexión en App.config
        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            optionsBuilder.UseNpgsql(ConfigurationManager.ConnectionStrings["CloudMDb"].ConnectionString);
        }
    }
}
