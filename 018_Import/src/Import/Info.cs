namespace Import {
    /// <summary>
    /// Container für eine neu zugeordnete ID samt Zusatztext.
    /// </summary>
    public struct Info {
        public string neuID;
        public string Text;
    }
}
