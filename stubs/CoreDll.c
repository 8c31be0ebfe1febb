/* Stand-in for the Windows Mobile device's CoreDll.DLL, built by gcc beside the program.
   There is no IME here to open or close: ImmSetOpenStatus only answers success. */
int ImmSetOpenStatus(void *hIMC, int fOpen)
{
    return 1;
}
