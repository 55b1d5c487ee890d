/*
 * Stand-in for the one function of Windows' shell32.dll that ObteMex.Configuration calls:
 * SHGetFolderPath. Built as libshell32.so beside the assembly, where Mono resolves
 * DllImport("shell32.dll"). For CSIDL_COMMON_DOCUMENTS (46) it answers $PUBLIC/Documents, as
 * Windows derives that folder from %PUBLIC%. Mono passes the StringBuilder as UTF-8.
 */
#include <stdio.h>
#include <stdlib.h>

#define CSIDL_COMMON_DOCUMENTS 46
#define MAX_PATH 260
#define S_OK 0
#define E_FAIL ((int)0x80004005)
#define E_INVALIDARG ((int)0x80070057)

int SHGetFolderPath(void *hwndOwner, int nFolder, void *hToken, unsigned int dwFlags, char *pszPath)
{
    const char *publicFolder = getenv("PUBLIC");
    (void)hwndOwner;
    (void)hToken;
    (void)dwFlags;

    if (nFolder != CSIDL_COMMON_DOCUMENTS)
        return E_INVALIDARG;
    if (publicFolder == NULL || *publicFolder == '\0')
        return E_FAIL;
    if (snprintf(pszPath, MAX_PATH, "%s/Documents", publicFolder) >= MAX_PATH)
        return E_FAIL;
    return S_OK;
}
