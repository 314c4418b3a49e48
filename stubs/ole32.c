/* Stand-in for the COM runtime (ole32) of a caller's machine, built as libole32.so: class
 * factories registered by CoRegisterClassObject, CoCreateInstance through them, and a native
 * IEnumVARIANT proxy over a managed enumerator, as a caller of an out-of-process server holds. */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

typedef int32_t HRESULT;
typedef struct { uint32_t data1; uint16_t data2, data3; uint8_t data4[8]; } GUID;
typedef HRESULT (*QueryInterfaceMethod)(void *self, const GUID *iid, void **result);
typedef uint32_t (*ReleaseMethod)(void *self);
typedef HRESULT (*CreateInstanceMethod)(void *self, void *outer, const GUID *iid, void **result);
typedef HRESULT (*NextMethod)(void *self, uint32_t count, void *items, uint32_t *fetched);
typedef HRESULT (*SkipMethod)(void *self, uint32_t count);
typedef HRESULT (*ResetMethod)(void *self);
typedef HRESULT (*CloneMethod)(void *self, void **result);

#define SLOT(object, index) ((*(void ***)(object))[index])
#define E_NOINTERFACE ((HRESULT)0x80004002)
#define REGDB_E_CLASSNOTREG ((HRESULT)0x80040154)

static const GUID IID_IUnknown = { 0, 0, 0, { 0xC0, 0, 0, 0, 0, 0, 0, 0x46 } };
static const GUID IID_IClassFactory = { 1, 0, 0, { 0xC0, 0, 0, 0, 0, 0, 0, 0x46 } };
static const GUID IID_IEnumVARIANT = { 0x00020404, 0, 0, { 0xC0, 0, 0, 0, 0, 0, 0, 0x46 } };

/* The newest registration of a CLSID is the one CoCreateInstance uses. */
typedef struct Registration { GUID clsid; void *factory; struct Registration *next; } Registration;
static Registration *registrations;
static uint32_t last_cookie;

HRESULT CoRegisterClassObject(const GUID *clsid, void *unknown, uint32_t context, uint32_t flags, uint32_t *cookie)
{
    Registration *registration = malloc(sizeof *registration);
    HRESULT hr = ((QueryInterfaceMethod)SLOT(unknown, 0))(unknown, &IID_IClassFactory, &registration->factory);
    if (hr < 0) {
        free(registration);
        return hr;
    }
    registration->clsid = *clsid;
    registration->next = registrations;
    registrations = registration;
    *cookie = ++last_cookie;
    return 0;
}

HRESULT CoCreateInstance(const GUID *clsid, void *outer, uint32_t context, const GUID *iid, void **result)
{
    for (Registration *registration = registrations; registration; registration = registration->next)
        if (!memcmp(&registration->clsid, clsid, sizeof *clsid))
            return ((CreateInstanceMethod)SLOT(registration->factory, 3))(registration->factory, outer, iid, result);
    *result = NULL;
    return REGDB_E_CLASSNOTREG;
}

/* The proxy owns one reference to the enumerator it forwards to. */
typedef struct { void **methods; uint32_t references; void *enumerator; } EnumVariantProxy;

void *CreateEnumVariantProxy(void *enumerator);

static HRESULT ProxyQueryInterface(EnumVariantProxy *self, const GUID *iid, void **result)
{
    if (memcmp(iid, &IID_IUnknown, sizeof *iid) && memcmp(iid, &IID_IEnumVARIANT, sizeof *iid)) {
        *result = NULL;
        return E_NOINTERFACE;
    }
    __sync_add_and_fetch(&self->references, 1);
    *result = self;
    return 0;
}

static uint32_t ProxyAddRef(EnumVariantProxy *self)
{
    return __sync_add_and_fetch(&self->references, 1);
}

static uint32_t ProxyRelease(EnumVariantProxy *self)
{
    uint32_t references = __sync_sub_and_fetch(&self->references, 1);
    if (!references) {
        ((ReleaseMethod)SLOT(self->enumerator, 2))(self->enumerator);
        free(self);
    }
    return references;
}

static HRESULT ProxyNext(EnumVariantProxy *self, uint32_t count, void *items, uint32_t *fetched)
{
    return ((NextMethod)SLOT(self->enumerator, 3))(self->enumerator, count, items, fetched);
}

static HRESULT ProxySkip(EnumVariantProxy *self, uint32_t count)
{
    return ((SkipMethod)SLOT(self->enumerator, 4))(self->enumerator, count);
}

static HRESULT ProxyReset(EnumVariantProxy *self)
{
    return ((ResetMethod)SLOT(self->enumerator, 5))(self->enumerator);
}

static HRESULT ProxyClone(EnumVariantProxy *self, void **result)
{
    HRESULT hr = ((CloneMethod)SLOT(self->enumerator, 6))(self->enumerator, result);
    if (hr >= 0)
        *result = CreateEnumVariantProxy(*result);
    return hr;
}

static void *proxy_methods[] = {
    ProxyQueryInterface, ProxyAddRef, ProxyRelease, ProxyNext, ProxySkip, ProxyReset, ProxyClone
};

void *CreateEnumVariantProxy(void *enumerator)
{
    EnumVariantProxy *proxy = malloc(sizeof *proxy);
    proxy->methods = proxy_methods;
    proxy->references = 1;
    proxy->enumerator = enumerator;
    return proxy;
}
