// Stand-in for NGUI's NGUIText (the NGUI library is not rebuilt): only the enums labels use; no text is laid out.
public static class NGUIText
{
    public enum Alignment { Automatic, Left, Center, Right, Justified }

    public enum SymbolStyle { None, Normal }
}
