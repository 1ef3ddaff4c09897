namespace WaWi.WSClientErstellen
{
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.7.2558.0")]
    public delegate void CreaTerceroCompletedEventHandler(object sender, CreaTerceroCompletedEventArgs e);
}
