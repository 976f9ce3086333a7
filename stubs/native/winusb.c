/* Stand-in for the Windows setupapi, kernel32 and winusb functions that WinUSBDevice calls, mapped in
 * for Mono by the dllmap in HarmonyInterface.exe.config. The bootloader is found in the device folder
 * that the System.Management stand-in reads (WMI_DEVICE_DIR, default /tmp/wmi-devices): a
 * Win32_USBHub file with a DevicePath line naming a Unix socket, which the hub stand-in serves.
 * A control transfer goes through that socket as its 8-byte setup packet, then an OUT transfer's
 * data; the answer is one status byte (1 = done), then an IN transfer's data. */
#include <dirent.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/socket.h>
#include <sys/un.h>
#include <unistd.h>

#define MAX_DEVICES 8
#define PATH_LENGTH 108

typedef struct {
    uint8_t RequestType;
    uint8_t Request;
    uint16_t Value;
    uint16_t Index;
    uint16_t Length;
} WINUSB_SETUP_PACKET;

typedef struct {
    uint32_t cbSize;
    uint8_t InterfaceClassGuid[16];
    uint32_t Flags;
    uintptr_t Reserved;
} SP_DEVICE_INTERFACE_DATA;

typedef struct {
    unsigned count;
    char path[MAX_DEVICES][PATH_LENGTH];
} device_list;

void *SetupDiGetClassDevsW(const void *guid, const void *enumerator, void *parent, uint32_t flags)
{
    const char *folder_name = getenv("WMI_DEVICE_DIR") ? getenv("WMI_DEVICE_DIR") : "/tmp/wmi-devices";
    device_list *list = calloc(1, sizeof *list);
    DIR *folder = opendir(folder_name);
    struct dirent *entry;

    while (folder && list->count < MAX_DEVICES && (entry = readdir(folder)) != NULL) {
        char name[4096], line[256];
        FILE *device;
        int usb;

        snprintf(name, sizeof name, "%s/%s", folder_name, entry->d_name);
        if ((device = fopen(name, "r")) == NULL)
            continue;
        usb = fgets(line, sizeof line, device) && strncmp(line, "Win32_USBHub", 12) == 0;
        while (usb && fgets(line, sizeof line, device))
            if (strncmp(line, "DevicePath=", 11) == 0) {
                line[strcspn(line, "\r\n")] = 0;
                snprintf(list->path[list->count++], PATH_LENGTH, "%s", line + 11);
                break;
            }
        fclose(device);
    }
    if (folder)
        closedir(folder);
    return list;
}

int SetupDiEnumDeviceInterfaces(void *devices, void *device_info, const void *guid, uint32_t index, SP_DEVICE_INTERFACE_DATA *data)
{
    if (index >= ((device_list *)devices)->count)
        return 0;
    data->Flags = 1;
    data->Reserved = index;
    return 1;
}

int SetupDiGetDeviceInterfaceDetailW(void *devices, SP_DEVICE_INTERFACE_DATA *data, void *detail, uint32_t size, uint32_t *required, void *device_info)
{
    const char *path = ((device_list *)devices)->path[data->Reserved];
    size_t length = strlen(path), i;
    uint32_t needed = 4 + 2 * (length + 1);

    if (required)
        *required = needed;
    if (detail == NULL || size < needed)
        return 0;
    for (i = 0; i <= length; i++) {
        uint16_t c = (unsigned char)path[i];
        memcpy((char *)detail + 4 + 2 * i, &c, 2);
    }
    return 1;
}

int SetupDiDestroyDeviceInfoList(void *devices)
{
    free(devices);
    return 1;
}

void *CreateFileW(const uint16_t *file_name, uint32_t access, uint32_t share, void *security, uint32_t creation, uint32_t flags, void *template_file)
{
    struct sockaddr_un address = { .sun_family = AF_UNIX };
    size_t i;
    int fd;

    for (i = 0; file_name[i] && i < sizeof address.sun_path - 1; i++)
        address.sun_path[i] = (char)file_name[i];
    fd = socket(AF_UNIX, SOCK_STREAM, 0);
    if (fd < 0)
        return (void *)(intptr_t)-1;
    if (connect(fd, (struct sockaddr *)&address, sizeof address) != 0) {
        close(fd);
        return (void *)(intptr_t)-1;
    }
    return (void *)(intptr_t)fd;
}

int CloseHandle(void *handle)
{
    return close((int)(intptr_t)handle) == 0;
}

int WinUsb_Initialize(void *device_handle, void **interface_handle)
{
    *interface_handle = device_handle;
    return 1;
}

int WinUsb_Free(void *interface_handle)
{
    return 1;
}

static int send_all(int fd, const void *data, size_t length)
{
    const char *next = data;
    while (length > 0) {
        ssize_t sent = send(fd, next, length, MSG_NOSIGNAL);
        if (sent <= 0)
            return 0;
        next += sent;
        length -= (size_t)sent;
    }
    return 1;
}

static int receive_all(int fd, void *data, size_t length)
{
    char *next = data;
    while (length > 0) {
        ssize_t got = recv(fd, next, length, 0);
        if (got <= 0)
            return 0;
        next += got;
        length -= (size_t)got;
    }
    return 1;
}

int WinUsb_ControlTransfer(void *interface_handle, WINUSB_SETUP_PACKET setup, uint8_t *buffer, uint32_t length, uint32_t *transferred, void *overlapped)
{
    int fd = (int)(intptr_t)interface_handle;
    int in = setup.RequestType & 0x80;
    uint8_t status = 0;

    if (length < setup.Length)
        return 0;
    if (!send_all(fd, &setup, sizeof setup) || (!in && !send_all(fd, buffer, setup.Length)))
        return 0;
    if (!receive_all(fd, &status, 1) || status != 1 || (in && !receive_all(fd, buffer, setup.Length)))
        return 0;
    if (transferred)
        *transferred = setup.Length;
    return 1;
}
