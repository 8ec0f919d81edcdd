/*
 * Stand-in for the ML4021 USB-to-I2C host adapter's native library (Dll\ML4021.dll), with a QSFP+ module plugged in.
 * It is not the adapter's firmware nor its driver: no USB is used. It keeps, per adapter instance, the state that the
 * calls of WrapperQSFPPassiveHost set and read, so that the host program runs without the device.
 *
 * Environment: ML4021_DEVICES  number of adapters (default 1)
 *              ML4021_IMAGE    binary module image, up to 640 bytes: lower page, then upper pages 00, 01, 02, 03
 *                              (the memory starts zeroed without it); read when an instance is opened
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define MP_FAIL 0
#define MP_SUCCESS 1
#define MAX_ADAPTERS 8
#define MODULE_ADDRESS 0xA0
#define FIRMWARE_REVISION 1
#define PORT3_POWER_UP 0x03     /* ModSelL high (deselected), ResetL high, LPMode low */

struct adapter
{
    int open;
    unsigned char device_id;
    unsigned char port3;
    unsigned char memory[640];  /* lower page 0-127, then upper pages 00-03, 128 bytes each */
    unsigned char pointer;      /* I2C address pointer of the module */
    double vcc;
    unsigned char pwm[3];
    unsigned char fan;
    unsigned char pe[256];
    unsigned char eeprom[256][256];
};

static struct adapter adapters[MAX_ADAPTERS];
static const double supply[3] = { 3.15, 3.3, 3.45 };

unsigned int GetDeviceCount(void)
{
    const char *count = getenv("ML4021_DEVICES");
    int n = count ? atoi(count) : 1;
    return n < 0 ? 0 : n > MAX_ADAPTERS ? MAX_ADAPTERS : (unsigned int)n;
}

/* the adapter of an instance that is open, else NULL */
static struct adapter *opened(int instance)
{
    if (instance < 0 || (unsigned int)instance >= GetDeviceCount() || !adapters[instance].open)
        return NULL;
    return &adapters[instance];
}

/* the module's byte at an I2C address: upper addresses go to the page selected in byte 127 */
static unsigned char *cell(struct adapter *a, unsigned char address)
{
    if (address < 128)
        return &a->memory[address];
    if (a->memory[127] > 3)
        return NULL;
    return &a->memory[128 * (a->memory[127] + 1) + address - 128];
}

int OpenUSBPort(unsigned short instance)
{
    const char *image = getenv("ML4021_IMAGE");
    struct adapter *a;
    FILE *file;
    if (instance >= GetDeviceCount())
        return MP_FAIL;
    a = &adapters[instance];
    memset(a, 0, sizeof *a);
    if (image)
    {
        if (!(file = fopen(image, "rb")))
            return MP_FAIL;
        fread(a->memory, 1, sizeof a->memory, file);
        fclose(file);
    }
    a->open = 1;
    a->port3 = PORT3_POWER_UP;
    a->vcc = supply[1];
    return MP_SUCCESS;
}

int CloseUSBPort(unsigned short instance)
{
    struct adapter *a = opened(instance);
    if (!a)
        return 0;
    a->open = 0;
    return 1;
}

void About(void)
{
    printf("ML4021 stand-in: a simulated USB-to-I2C host adapter with a QSFP+ module at 0x%02X, built %s %s\n", MODULE_ADDRESS, __DATE__, __TIME__);
}

int Ping(unsigned short instance, unsigned char *buffer)
{
    static const char months[] = "JanFebMarAprMayJunJulAugSepOctNovDec";
    const char month[4] = { __DATE__[0], __DATE__[1], __DATE__[2], 0 };
    struct adapter *a = opened(instance);
    char text[32];
    if (!a)
        return MP_FAIL;
    buffer[0] = a->device_id;
    buffer[1] = FIRMWARE_REVISION;
    snprintf(text, sizeof text, "%.4s-%02d-%c%c %s", __DATE__ + 7, (int)(strstr(months, month) - months) / 3 + 1,
             __DATE__[4] == ' ' ? '0' : __DATE__[4], __DATE__[5], __TIME__);
    memcpy(buffer + 2, text, 19);
    return MP_SUCCESS;
}

static int reset(unsigned short instance)
{
    struct adapter *a = opened(instance);
    if (!a)
        return MP_FAIL;
    a->port3 = PORT3_POWER_UP;
    return MP_SUCCESS;
}

int Reset_MCU(unsigned short instance)
{
    return reset(instance);
}

int Reset_MCU_Boot(unsigned short instance)
{
    return reset(instance);
}

int SetDeviceID(unsigned short instance, unsigned char id)
{
    struct adapter *a = opened(instance);
    if (!a)
        return MP_FAIL;
    a->device_id = id;
    return MP_SUCCESS;
}

/* port 3: ModSelL bit 0, ResetL bit 1, LPMode bit 2 */
int SetPort(unsigned short instance, unsigned char port, unsigned char value)
{
    struct adapter *a = opened(instance);
    if (!a || port != 3)
        return MP_FAIL;
    a->port3 = value;
    return MP_SUCCESS;
}

/* port 1: ModPrsL bit 0 (low: the module is present), IntL bit 1 (as bit 1 of the module's byte 2) */
int GetPort(unsigned short instance, unsigned char port, unsigned char *value)
{
    struct adapter *a = opened(instance);
    if (!a || (port != 1 && port != 3))
        return MP_FAIL;
    *value = port == 3 ? a->port3 : (a->memory[2] & 0x02);
    return MP_SUCCESS;
}

/* one byte sets the address pointer; the bytes after the first are stored from that address on */
int I2C_Write(unsigned short instance, unsigned char slave, const unsigned char *data, unsigned char length, unsigned char start, unsigned char stop)
{
    struct adapter *a = opened(instance);
    unsigned char *byte;
    int i;
    if (!a || slave != MODULE_ADDRESS || length < 1)
        return MP_FAIL;
    a->pointer = data[0];
    for (i = 1; i < length; i++, a->pointer++)
    {
        if ((byte = cell(a, a->pointer)))
            *byte = data[i];
    }
    return MP_SUCCESS;
}

int I2C_Read(unsigned short instance, unsigned char slave, unsigned char length, unsigned char *data, unsigned char start, unsigned char stop)
{
    struct adapter *a = opened(instance);
    unsigned char *byte;
    int i;
    if (!a || slave != MODULE_ADDRESS)
        return MP_FAIL;
    for (i = 0; i < length; i++, a->pointer++)
    {
        byte = cell(a, a->pointer);
        data[i] = byte ? *byte : 0;
    }
    return MP_SUCCESS;
}

int SetPE(int instance, unsigned char slave, unsigned char value)
{
    struct adapter *a = opened(instance);
    if (!a)
        return MP_FAIL;
    a->pe[slave] = value;
    return MP_SUCCESS;
}

int GetPE(int instance, unsigned char slave, unsigned char *value)
{
    struct adapter *a = opened(instance);
    if (!a)
        return MP_FAIL;
    *value = a->pe[slave];
    return MP_SUCCESS;
}

int EEPROM_Write(int instance, unsigned char block, unsigned char address, unsigned char data)
{
    struct adapter *a = opened(instance);
    if (!a)
        return MP_FAIL;
    a->eeprom[block][address] = data;
    return MP_SUCCESS;
}

int EEPROM_Read(int instance, unsigned char block, unsigned char address, unsigned char *data)
{
    struct adapter *a = opened(instance);
    if (!a)
        return MP_FAIL;
    *data = a->eeprom[block][address];
    return MP_SUCCESS;
}

/* an 8-bit reading of the supply voltage against a 5 V reference */
int GetIntADC(int instance, unsigned char channel, unsigned char *value)
{
    struct adapter *a = opened(instance);
    if (!a)
        return MP_FAIL;
    *value = (unsigned char)(a->vcc * 255 / 5.0 + 0.5);
    return MP_SUCCESS;
}

/* rate 0, 1, 2: 3.15, 3.3, 3.45 V */
int SetPower(int instance, unsigned char rate)
{
    struct adapter *a = opened(instance);
    if (!a || rate > 2)
        return MP_FAIL;
    a->vcc = supply[rate];
    return MP_SUCCESS;
}

int SetFan_ON_OFF(int instance, unsigned char enable)
{
    struct adapter *a = opened(instance);
    if (!a)
        return MP_FAIL;
    a->fan = enable != 0;
    return MP_SUCCESS;
}

int Set_PWM(int instance, unsigned char channel, unsigned char value)
{
    struct adapter *a = opened(instance);
    if (!a || channel < 1 || channel > 2)
        return MP_FAIL;
    a->pwm[channel] = value;
    return MP_SUCCESS;
}

/* the fans' current in A: up to 0.1 A a fan at full PWM, none while they are off */
int GetCurrent_sens(int instance, unsigned short address, double *data)
{
    struct adapter *a = opened(instance);
    if (!a)
        return MP_FAIL;
    *data = a->fan ? 0.1 * (a->pwm[1] + a->pwm[2]) / 255 : 0;
    return MP_SUCCESS;
}

static int get_vcc(int instance, double *data)
{
    struct adapter *a = opened(instance);
    if (!a)
        return MP_FAIL;
    *data = a->vcc;
    return MP_SUCCESS;
}

int Get_VCC(int instance, double *data)
{
    return get_vcc(instance, data);
}

int Get_VCCTX(int instance, double *data)
{
    return get_vcc(instance, data);
}

int Get_VCCRX(int instance, double *data)
{
    return get_vcc(instance, data);
}

/* the module's temperature monitor, bytes 22-23: signed, 1/256 degC */
int Get_temperature(int instance, double *data)
{
    struct adapter *a = opened(instance);
    if (!a)
        return MP_FAIL;
    *data = (short)(a->memory[22] << 8 | a->memory[23]) / 256.0;
    return MP_SUCCESS;
}
