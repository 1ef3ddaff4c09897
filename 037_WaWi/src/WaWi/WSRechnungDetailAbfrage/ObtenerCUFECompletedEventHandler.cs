namespace WaWi.WSRechnungDetailAbfrage
{
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.7.2558.0")]
    public delegate void ObtenerCUFECompletedEventHandler(object sender, ObtenerCUFECompletedEventArgs e);
}
