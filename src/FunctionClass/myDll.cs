/*
 * Declares one native entry point, myTestFunction, imported from MyDll.dll; it returns an int.
 */
using System.Runtime.InteropServices;
namespace elvelia.FunctionClass
{
    class MyDll
    {
        [DllImport("MyDll.dll")]
        public static extern int myTestFunction();
    }
}
