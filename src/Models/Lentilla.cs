/*
 * Plain model holding one contact lens product's display name.
 */
namespace LentiAPP.Models
{
    public class Lentilla
    {
        public string NombreLentilla { get; set; }
    }
}
