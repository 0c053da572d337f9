/*
 * Model pairing one manager's display name with their email address.
 */
namespace LentiAPP.Models
{
    public class gestores
    {
        public string NombreGestor { get; set; }
        public string EmailGestores { get; set; }
    }
}
