namespace pdftron { public static class PDFNet { public static void Initialize() { } } }
