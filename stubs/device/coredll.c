/*
 * Stand-in for coredll.dll, the Windows CE system library of the Comp@s controller board, for the
 * functions that src/LibCE/WINCE_API.cs imports, for running the controller on a PC.
 * Written from those calls only:
 * - disk space of the flash disk: the file system of the working folder (where the program's
 *   Windows file names live as literal names);
 * - memory division: a PC has no object store, all its RAM is program memory;
 * - registry: kept in memory for the life of the process;
 * - NDIS rebind of the Ethernet adapter: accepted, this machine's network is left as it is;
 * - reboot (IOCTL_HAL_REBOOT): the device restarts, i.e. the program ends.
 */
#include <ctype.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/statvfs.h>
#include <unistd.h>

#define HKEY_LOCAL_MACHINE 0x80000002u
#define ERROR_FILE_NOT_FOUND 2
#define ERROR_INVALID_HANDLE 6
#define ERROR_INVALID_PARAMETER 87
#define ERROR_MORE_DATA 234
#define IOCTL_HAL_REBOOT 0x0101003Cu
#define IOCTL_NDIS_REBIND_ADAPTER 0x0017002Eu
#define NDIS_HANDLE ((uintptr_t)0x4E445330)

typedef struct { uint32_t store_size, free_size; } STORE_INFORMATION;

int GetDiskFreeSpaceExW(const uint16_t *directory, uint64_t *free_to_caller, uint64_t *total, uint64_t *total_free)
{
	struct statvfs fs;
	if (statvfs(".", &fs) != 0)
		return 0;
	if (free_to_caller) *free_to_caller = (uint64_t)fs.f_bavail * fs.f_frsize;
	if (total) *total = (uint64_t)fs.f_blocks * fs.f_frsize;
	if (total_free) *total_free = (uint64_t)fs.f_bfree * fs.f_frsize;
	return 1;
}

int GetSystemMemoryDivision(uint32_t *store_pages, uint32_t *ram_pages, uint32_t *page_size)
{
	long pages = sysconf(_SC_PHYS_PAGES);
	*store_pages = 0;
	*ram_pages = pages > 0xFFFFFFFFL ? 0xFFFFFFFFu : (uint32_t)pages;
	*page_size = (uint32_t)sysconf(_SC_PAGESIZE);
	return 1;
}

int GetStoreInformation(STORE_INFORMATION *info)
{
	info->store_size = 0;
	info->free_size = 0;
	return 1;
}

/* 0 = SYSMEM_CHANGED, 3 = SYSMEM_FAILED: no object store to give pages to */
uint32_t SetSystemMemoryDivision(uint32_t store_pages)
{
	return store_pages == 0 ? 0 : 3;
}

int KernelIoControl(uint32_t code, void *in, uint32_t in_size, void *out, uint32_t out_size, uint32_t *returned)
{
	if (code != IOCTL_HAL_REBOOT)
		return 0;
	fprintf(stderr, "coredll stand-in: IOCTL_HAL_REBOOT, the device restarts\n");
	fflush(NULL);
	exit(0);
}

/* ---- registry ---- */

typedef struct { char key[200]; char name[64]; uint32_t type, size; uint8_t data[512]; } reg_value;

static reg_value values[64];
static int value_count;
static char keys[16][200];    /* open keys; handle = index + 1 */

static void narrow(char *dst, size_t n, const uint16_t *src)
{
	size_t i = 0;
	for (; src && src[i] && i < n - 1; i++)
		dst[i] = (char)tolower(src[i] < 128 ? src[i] : '?');
	dst[i] = 0;
}

static const char *key_path(uintptr_t hkey)
{
	if (hkey == HKEY_LOCAL_MACHINE)
		return "hklm";
	if (hkey >= 1 && hkey <= 16 && keys[hkey - 1][0])
		return keys[hkey - 1];
	return NULL;
}

static reg_value *find(const char *key, const char *name)
{
	for (int i = 0; i < value_count; i++)
		if (!strcmp(values[i].key, key) && !strcmp(values[i].name, name))
			return &values[i];
	return NULL;
}

int32_t RegCreateKeyExW(uintptr_t hkey, const uint16_t *sub_key, uint32_t reserved, uint16_t *class_name, uint32_t options,
		uint32_t sam, void *security, uintptr_t *result, uint32_t *disposition)
{
	const char *parent = key_path(hkey);
	char sub[160];
	int i;

	if (!parent)
		return ERROR_INVALID_HANDLE;
	for (i = 0; i < 16 && keys[i][0]; i++)
		;
	if (i == 16)
		return ERROR_INVALID_PARAMETER;
	narrow(sub, sizeof sub, sub_key);
	snprintf(keys[i], sizeof keys[i], "%s\\%s", parent, sub);
	*result = (uintptr_t)(i + 1);
	if (disposition)
		*disposition = 2;    /* REG_OPENED_EXISTING_KEY: keys exist as soon as they are named */
	return 0;
}

int32_t RegSetValueExW(uintptr_t hkey, const uint16_t *value_name, uint32_t reserved, uint32_t type, const uint8_t *data, uint32_t size)
{
	const char *key = key_path(hkey);
	char name[64];
	reg_value *v;

	if (!key)
		return ERROR_INVALID_HANDLE;
	if (size > sizeof values[0].data)
		return ERROR_INVALID_PARAMETER;
	narrow(name, sizeof name, value_name);
	v = find(key, name);
	if (!v) {
		if (value_count == 64)
			return ERROR_INVALID_PARAMETER;
		v = &values[value_count++];
		snprintf(v->key, sizeof v->key, "%s", key);
		snprintf(v->name, sizeof v->name, "%s", name);
	}
	v->type = type;
	v->size = size;
	memcpy(v->data, data, size);
	return 0;
}

int32_t RegQueryValueExW(uintptr_t hkey, const uint16_t *value_name, uint32_t *reserved, uint32_t *type, uint8_t *data, uint32_t *size)
{
	const char *key = key_path(hkey);
	char name[64];
	reg_value *v;

	if (!key)
		return ERROR_INVALID_HANDLE;
	narrow(name, sizeof name, value_name);
	v = find(key, name);
	if (!v)
		return ERROR_FILE_NOT_FOUND;
	if (type)
		*type = v->type;
	if (data && *size < v->size) {
		*size = v->size;
		return ERROR_MORE_DATA;
	}
	if (data)
		memcpy(data, v->data, v->size);
	*size = v->size;
	return 0;
}

int32_t RegCloseKey(uintptr_t hkey)
{
	if (hkey < 1 || hkey > 16 || !keys[hkey - 1][0])
		return ERROR_INVALID_HANDLE;
	keys[hkey - 1][0] = 0;
	return 0;
}

/* ---- NDIS driver ("NDS0:"), for the rebind of an adapter ---- */

uintptr_t CreateFileW(const uint16_t *file_name, uint32_t access, uint32_t share, void *security, uint32_t creation,
		uint32_t flags, uintptr_t template_file)
{
	char name[16];
	narrow(name, sizeof name, file_name);
	return strcmp(name, "nds0:") == 0 ? NDIS_HANDLE : (uintptr_t)-1;
}

int DeviceIoControl(uintptr_t handle, uint32_t code, void *in, uint32_t in_size, void *out, uint32_t out_size,
		uint32_t *returned, void *overlapped)
{
	if (returned)
		*returned = 0;
	return handle == NDIS_HANDLE && code == IOCTL_NDIS_REBIND_ADAPTER && in && in_size > 0;
}

int CloseHandle(uintptr_t handle)
{
	return handle == NDIS_HANDLE;
}
