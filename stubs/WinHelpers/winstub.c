/* STAND-IN for the Windows entry points that nHancer.exe imports and Mono lacks: user32 EnumDisplayDevices
   (one NVIDIA display \\.\DISPLAY1 whose DeviceKey is the driver key that stubs/setup-driver.sh seeds) and
   shell32 SHGetSpecialFolderPath (the common Start Menu and Desktop). nHancer.exe.config maps both DLLs here. */
#include <string.h>

#define DEVICE_KEY "\\Registry\\Machine\\System\\CurrentControlSet\\Control\\Video\\{D0A2F3C1-7E45-4B8A-9F21-3C6E8B1D0A57}\\0000"

typedef struct {
	unsigned cb;
	char DeviceName[32];
	char DeviceString[128];
	unsigned StateFlags;
	char DeviceID[128];
	char DeviceKey[128];
} DISPLAY_DEVICEA;

int EnumDisplayDevices(const char *lpDevice, unsigned iDevNum, DISPLAY_DEVICEA *dd, unsigned dwFlags)
{
	if (lpDevice != NULL || iDevNum > 0)
		return 0;
	strcpy(dd->DeviceName, "\\\\.\\DISPLAY1");
	strcpy(dd->DeviceString, "NVIDIA GeForce 8800 GTX");
	dd->StateFlags = 0x1 | 0x4; /* attached to desktop, primary */
	strcpy(dd->DeviceID, "PCI\\VEN_10DE&DEV_0191&SUBSYS_039E10DE&REV_A2");
	strcpy(dd->DeviceKey, DEVICE_KEY);
	return 1;
}

int SHGetSpecialFolderPath(int hwndOwner, char *lpszPath, int nFolder, int fCreate)
{
	switch (nFolder) {
	case 0x16: strcpy(lpszPath, "/usr/share/Microsoft/Windows/Start Menu"); return 1; /* CSIDL_COMMON_STARTMENU */
	case 0x19: strcpy(lpszPath, "/usr/share/Desktop"); return 1;                     /* CSIDL_COMMON_DESKTOPDIRECTORY */
	}
	return 0;
}
