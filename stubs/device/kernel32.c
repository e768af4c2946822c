/*
 * Stand-in for the kernel32.dll time functions that src/LibTime/WIN32_API_TIME.cs imports
 * (SetSystemTime, SetLocalTime, GetTimeZoneInformation, SetTimeZoneInformation), for running the
 * controller on a PC. Written from those calls only. It is the device side of the calls: it checks
 * and accepts the clock settings without touching this machine's clock, and keeps the time zone
 * information of the device, which starts as this machine's zone.
 */
#include <stdint.h>
#include <string.h>
#include <time.h>
#include <unistd.h>

typedef struct { uint16_t year, month, day_of_week, day, hour, minute, second, milliseconds; } SYSTEMTIME;

typedef struct {
	int32_t bias;
	uint16_t standard_name[32];
	SYSTEMTIME standard_date;
	int32_t standard_bias;
	uint16_t daylight_name[32];
	SYSTEMTIME daylight_date;
	int32_t daylight_bias;
} TIME_ZONE_INFORMATION;

static TIME_ZONE_INFORMATION zone;
static int zone_set;

static int valid(const SYSTEMTIME *t)
{
	return t->year >= 1601 && t->year <= 30827 && t->month >= 1 && t->month <= 12 && t->day >= 1 && t->day <= 31
		&& t->hour < 24 && t->minute < 60 && t->second < 60 && t->milliseconds < 1000;
}

int SetSystemTime(const SYSTEMTIME *t)
{
	return valid(t);
}

int SetLocalTime(const SYSTEMTIME *t)
{
	return valid(t);
}

static void set_name(uint16_t *dst, const char *src)
{
	int i;
	for (i = 0; i < 31 && src[i]; i++)
		dst[i] = (unsigned char)src[i];
	dst[i] = 0;
}

/* this machine's zone: its name in the zoneinfo database (e.g. Europe/Paris) and its bias */
static void init_zone(void)
{
	char link[256];
	const char *name;
	ssize_t n = readlink("/etc/localtime", link, sizeof link - 1);

	tzset();
	memset(&zone, 0, sizeof zone);
	zone.bias = (int32_t)(timezone / 60);
	name = tzname[0];
	if (n > 0) {
		link[n] = 0;
		name = strstr(link, "zoneinfo/") ? strstr(link, "zoneinfo/") + 9 : link;
	}
	set_name(zone.standard_name, name);
	set_name(zone.daylight_name, daylight ? tzname[1] : name);
	zone.daylight_bias = daylight ? -60 : 0;
	zone_set = 1;
}

/* 0 = TIME_ZONE_ID_UNKNOWN (no daylight saving rule), 1 = TIME_ZONE_ID_STANDARD */
int32_t GetTimeZoneInformation(TIME_ZONE_INFORMATION *tzi)
{
	if (!zone_set)
		init_zone();
	*tzi = zone;
	return zone.daylight_date.month == 0 ? 0 : 1;
}

int SetTimeZoneInformation(const TIME_ZONE_INFORMATION *tzi)
{
	zone = *tzi;
	zone_set = 1;
	return 1;
}
