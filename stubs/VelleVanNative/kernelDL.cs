/*
 * Stands in for lstrlenA of the Windows kernel (kernel32.dll), which SiCEncoding calls to measure a
 * native ANSI string: the number of bytes before the terminating zero, 0 for a null pointer.
 */
internal static unsafe class kernelDL
{
    internal static int lstrlenA(sbyte* lpString)
    {
        if (lpString == null)
        {
            return 0;
        }
        int length = 0;
        while (lpString[length] != 0)
        {
            length++;
        }
        return length;
    }
}
