/*
 * One server row; EF Core takes Id as its key by convention.
 */
namespace CloudManager.Models
{
    public class Servidor
    {
        public int Id { get; set; }
        public string Nombre { get; set; }
        public string Ip { get; set; }
    }
}
