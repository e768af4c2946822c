/*
 * Stand-in for minenor_libscpp.dll, the CAN driver library of the Comp@s controller board
 * (DllImports of src/LibCan/CANDriver.cs), for running the controller on a PC.
 * Written from those calls only. It is a plain bus: it accepts and counts the frames sent,
 * reads no frame, reports the bus as OK and answers the version calls. It emulates no CAN node
 * (the emulator mode of the program does that in its own code).
 */
#include <stdint.h>
#include <time.h>

static int32_t sent_counter;
static uint32_t rb0_mask, rb0_filter;
static uint8_t major_minor_status;

/* BSP of the stand-in: platform 1 (known), version 1.0 */
void OS_GetBSPVersionInfoWithKernel(int32_t *version_id, int32_t *version_maj, int32_t *version_min)
{
	*version_id = 1;
	*version_maj = 1;
	*version_min = 0;
}

/* release date of the library, yyyymmdd */
int32_t GetLibVersion(void)
{
	return 20250101;
}

/* no frame on this bus: -1 = nothing read */
int32_t ReadCANMsg(int32_t *id, uint8_t *length, uint8_t *data, uint8_t *msg_type)
{
	return -1;
}

int32_t SendCANMsg(int32_t id, uint8_t length, uint8_t *data, uint8_t msg_type, uint8_t buf_id)
{
	sent_counter++;
	return 0;
}

int32_t SendCANMsgs(int32_t count, int32_t *id, uint8_t *length, uint8_t *data, uint8_t *msg_type, uint8_t buf_id)
{
	sent_counter += count;
	return count;
}

void SetRB0Acceptance(uint32_t mask, uint32_t filter)
{
	rb0_mask = mask;
	rb0_filter = filter;
}

/* error flag counters of the CAN controller: no error on this bus */
void GetEFLG_Counter(int32_t *rx0ovr, int32_t *rx1ovr, int32_t *txb0, int32_t *txep,
		int32_t *rxep, int32_t *txwar, int32_t *rxwar, int32_t *ewarn)
{
	*rx0ovr = *rx1ovr = *txb0 = *txep = *rxep = *txwar = *rxwar = *ewarn = 0;
}

static double seconds(clockid_t clock)
{
	struct timespec ts;
	clock_gettime(clock, &ts);
	return ts.tv_sec + ts.tv_nsec / 1e9;
}

/* bus OK, frame counters, and the CPU usage (of this process) since the previous call, in percent */
void GetStat(uint8_t *can_ok, int32_t *sent, int32_t *received, float *cpu_usage)
{
	static double last_cpu, last_wall;
	double cpu = seconds(CLOCK_PROCESS_CPUTIME_ID), wall = seconds(CLOCK_MONOTONIC);

	*can_ok = 1;
	*sent = sent_counter;
	*received = 0;
	*cpu_usage = (last_wall > 0 && wall > last_wall) ? (float)(100.0 * (cpu - last_cpu) / (wall - last_wall)) : 0;
	last_cpu = cpu;
	last_wall = wall;
}

/* status LED of the board */
void SetMajorMinorStatus(uint8_t status)
{
	major_minor_status = status;
}
