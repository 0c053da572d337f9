/*
 * Builds a fixed roster of nineteen managers, each with a name and an email address. The roster is
 * built once in a static constructor and shared through a static list. GestoresPageViewModel
 * returns this same list, so the order here is the order the page receives. Nothing in this file
 * reloads or rebuilds the list after startup.
 */
using System.Collections.Generic;

namespace LentiAPP.Models
{
    public class gestoresData
    {
        /// <summary>
        /// The setter is private, so no outside code can replace the reference, but the List itself
        /// stays mutable. An Add or Remove by any caller is seen by every reader, including the
        /// view model.
        /// </summary>
        public static List<gestores> Gestores { get; private set; }

        /// <summary>
        /// The runtime runs this once, before the first access to Gestores, and finishes it before
        /// any thread can read the property, so no locking is needed here.
        /// </summary>
        static gestoresData()
        {
            Gestores = new List<gestores>
            {
                new gestores
                {
                    // Each entry sets both properties. Appending another initializer like this one
                    // adds a manager and also extends the list the page shows.
                    NombreGestor = "Gestor 1", EmailGestores = "gestor1@empresa.example",
                },

                new gestores
                {
                    NombreGestor = "Gestor 2", EmailGestores = "gestor2@empresa.example",
                },

                new gestores
                {
                    NombreGestor = "Gestor 3", EmailGestores = "gestor3@empresa.example",
                },

                new gestores
                {
                    NombreGestor = "Gestor 4", EmailGestores = "gestor4@empresa.example",
                },

                new gestores
                {
                    NombreGestor = "Gestor 5", EmailGestores = "gestor5@empresa.example",
                },

                new gestores
                {
                    NombreGestor = "Gestor 6", EmailGestores = "gestor6@empresa.example",
                },

                new gestores
                {
                    NombreGestor = "Gestor 7", EmailGestores = "gestor7@empresa.example",
                },

                new gestores
                {
                    NombreGestor = "Gestor 8", EmailGestores = "gestor8@empresa.example",
                },

                new gestores
                {
                    NombreGestor = "Gestor 9", EmailGestores = "gestor9@empresa.example",
                },

                new gestores
                {
                    NombreGestor = "Gestor 10", EmailGestores = "gestor10@empresa.example",
                },

                new gestores
                {
                    NombreGestor = "Gestor 11", EmailGestores = "gestor11@empresa.example",
                },

                new gestores
                {
                    NombreGestor = "Gestor 12", EmailGestores = "gestor12@empresa.example",
                },

                new gestores
                {
                    NombreGestor = "Gestor 13", EmailGestores = "gestor13@empresa.example",
                },

                new gestores
                {
                    NombreGestor = "Gestor 14", EmailGestores = "gestor14@empresa.example",
                },

                new gestores
                {
                    NombreGestor = "Gestor 15", EmailGestores = "gestor15@empresa.example",
                },

                new gestores
                {
                    NombreGestor = "Gestor 16", EmailGestores = "gestor16@empresa.example",
                },

                new gestores
                {
                    NombreGestor = "Gestor 17", EmailGestores = "gestor17@empresa.example",
                },

                new gestores
                {
                    NombreGestor = "Gestor 18", EmailGestores = "gestor18@empresa.example",
                },

                new gestores
                {
                    NombreGestor = "Gestor 19", EmailGestores = "gestor19@empresa.example",
                }
            };
        }    
    }
}
