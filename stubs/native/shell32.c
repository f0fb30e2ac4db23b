/*
 * Stands in for Windows' shell32.dll, which src/FileAssociationManager.cs calls through
 * DllImport("shell32.dll"); Mono loads this library as libshell32.so.
 * SHChangeNotify tells the Windows shell to refresh; there is no such shell here, so it does
 * nothing.
 */
void SHChangeNotify(int wEventId, int uFlags, int dwItem1, int dwItem2)
{
}
