/*
 * One user row, keyed on Id by convention; NivelId is a bare integer.
 */
namespace CloudManager.Models
{
    public class Usuario
    {
        public int Id { get; set; }
        public string Nombre { get; set; }
        public string Clave { get; set; }
        public int NivelId { get; set; }
    }
}
