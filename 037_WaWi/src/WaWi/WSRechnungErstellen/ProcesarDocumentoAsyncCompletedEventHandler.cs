namespace WaWi.WSRechnungErstellen
{
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.7.3062.0")]
    public delegate void ProcesarDocumentoAsyncCompletedEventHandler(object sender, ProcesarDocumentoAsyncCompletedEventArgs e);
}
