// The start: the phone stand-in runs the app and takes one command a line until input ends.
var telefono = Telefono.Movil.Arrancar();
string linea;
while ((linea = Console.ReadLine()) != null)
    telefono.Ejecutar(linea);
