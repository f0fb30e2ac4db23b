/*
 * Stands in for Windows' comdlg32.dll, which src/FrmPDFView.cs (PrintSetup) calls through
 * DllImport("comdlg32.dll"); Mono loads this library as libcomdlg32.so.
 * PrintDlg answers as if the user had accepted the printer setup.
 */
int PrintDlg(void *lppd)
{
	return 1;
}
