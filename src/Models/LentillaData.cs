/*
 * Provides a fixed, shared catalog of four contact lens products. The catalog is built once in a
 * static constructor and exposed through a static list that any code reads directly.
 */
using System.Collections.Generic;

namespace LentiAPP.Models
{
    public class LentillaData
    {
        public static IList<Lentilla> Lentillas { get; private set; }

        /// <summary>
        /// Runs once before the type is first used, so every reader sees the same list instance.
        /// </summary>
        static LentillaData()
        {
            Lentillas = new List<Lentilla>
            {
                new Lentilla
                {
                    NombreLentilla = "(Diaria) Niders 1 Day Silicone",
                },

                new Lentilla
                {
                    NombreLentilla = "(Diaria) Niders 1 Day Silicone Essential",
                },

                new Lentilla
                {
                    NombreLentilla = "(Mensual) Niders Silicone",
                },

                new Lentilla
                {
                    NombreLentilla = "(Mensual) Niders PRO PLUS Silicone",
                }
            };
        }
    }
}
