using LentiAPP.Views;
using Telefono;
using Xunit;

// Xamarin.Forms' state is global: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LentiAPP.Tests
{
    static class Ayuda
    {
        /// <summary>Starts the app as the phone does, with nothing chosen yet.</summary>
        public static Movil Arrancar()
        {
            App._GestorSelected = null;
            return Movil.Arrancar();
        }

        /// <summary>Logs in and waits for the splash to open the main screen.</summary>
        public static Movil EnInicio()
        {
            var movil = Arrancar();
            movil.Ejecutar("type EntryPass LOGIN_PASSWORD_PLACEHOLDER");
            movil.Ejecutar("tap entrar");
            Hasta(() => movil.Pantalla is inicioBotones);
            return movil;
        }

        /// <summary>Lets time pass until the condition holds, ten seconds at most.</summary>
        public static void Hasta(Func<bool> condicion)
        {
            for (var i = 0; i < 200 && !condicion(); i++)
                Thread.Sleep(50);
            Assert.True(condicion());
        }

        public static T Control<T>(Movil movil, string nombre) where T : Xamarin.Forms.View
        {
            return (T)Movil.Buscar(movil.Pantalla, nombre);
        }
    }
}
