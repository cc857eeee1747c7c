/*
 * STAND-IN, not the product's code: a plain user-mode stand-in for the LandeRen
 * kernel filter driver's communication port "\UFileDrv" (fltlib.dll) and for the
 * few kernel32 I/O completion port calls DriverTransport makes. Mono loads it in
 * place of fltlib.dll/kernel32.dll through DriverTransport.dll.config (dllmap).
 *
 * - FilterConnectCommunicationPort accepts the connection, or returns the HRESULT
 *   given in FLTLIB_STUB_REFUSE (e.g. 0x80070002, what Windows gives when the
 *   driver is not loaded).
 * - FilterSendMessage takes the protection/ACL requests (20 bytes: source pid,
 *   target pid, access|command) and prints them to stderr.
 * - FilterGetMessage hands back a queued process message at once: the calling
 *   process (pid, parent pid, "\??\"+/proc/self/exe, /proc/self/cmdline), or the
 *   one given as FLTLIB_STUB_MESSAGE="pid|parentpid|imagepath|cmdline"; it posts
 *   the completion to the port's completion queue and returns ERROR_IO_PENDING.
 * - FilterReplyMessage takes a 17-byte reply for a message it handed out.
 * Win32 errors of the SetLastError calls are passed in errno (how Mono reads them).
 */
#include <errno.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

#define S_OK 0
#define E_INVALIDARG ((int32_t)0x80070057)
#define E_HANDLE ((int32_t)0x80070006)
#define HR_IO_PENDING ((int32_t)0x800703E5)
#define HR_FLT_NO_WAITER_FOR_REPLY ((int32_t)0x801F0020)
#define ERROR_INVALID_HANDLE 6
#define ERROR_OPERATION_ABORTED 995
#define PATH_CHARS 2050
#define MESSAGE_SIZE (16 + 8 + 2 * 2 * PATH_CHARS)
#define MAX_QUEUE 64

typedef struct { void *ovl; uint32_t bytes; int error; } completion_t;

typedef struct {
    int open;
    pthread_mutex_t lock;
    pthread_cond_t cond;
    completion_t queue[MAX_QUEUE];
    int count;
    uint64_t next_id, last_id;
} port_t;

static port_t port = { 0, PTHREAD_MUTEX_INITIALIZER, PTHREAD_COND_INITIALIZER };
static char iocp; /* the completion port handle: its address */
#define PORT_HANDLE ((void *)&port)
#define IOCP_HANDLE ((void *)&iocp)

static void put_wide(uint16_t *dst, const char *src)
{
    int i = 0;
    for (; src[i] && i < PATH_CHARS - 1; i++)
        dst[i] = (unsigned char)src[i];
    dst[i] = 0;
}

static void post(void *ovl, uint32_t bytes, int error)
{
    if (port.count < MAX_QUEUE) {
        port.queue[port.count].ovl = ovl;
        port.queue[port.count].bytes = bytes;
        port.queue[port.count].error = error;
        port.count++;
    }
    pthread_cond_broadcast(&port.cond);
}

int32_t FilterConnectCommunicationPort(const uint16_t *name, uint32_t options, const void *ctx,
                                       uint16_t ctx_size, void *sa, void **out_port)
{
    char ascii[64];
    int i = 0;
    const char *refuse = getenv("FLTLIB_STUB_REFUSE");
    for (; name && name[i] && i < 63; i++)
        ascii[i] = (char)name[i];
    ascii[i] = 0;
    *out_port = NULL;
    if (refuse && *refuse) {
        int32_t hr = (int32_t)strtoul(refuse, NULL, 0);
        fprintf(stderr, "[fltlib stub] connect %s refused: 0x%08X\n", ascii, (uint32_t)hr);
        return hr;
    }
    pthread_mutex_lock(&port.lock);
    port.open = 1;
    port.count = 0;
    pthread_mutex_unlock(&port.lock);
    *out_port = PORT_HANDLE;
    fprintf(stderr, "[fltlib stub] connected %s\n", ascii);
    return S_OK;
}

int32_t FilterSendMessage(void *h, const void *in, uint32_t in_size, void *out, uint32_t out_size,
                          uint32_t *bytes_returned)
{
    uint64_t source, target;
    uint32_t flags;
    if (h != PORT_HANDLE || !port.open)
        return E_HANDLE;
    if (in_size != 20)
        return E_INVALIDARG;
    memcpy(&source, in, 8);
    memcpy(&target, (const char *)in + 8, 8);
    memcpy(&flags, (const char *)in + 16, 4);
    fprintf(stderr, "[fltlib stub] acl source=%llu target=%llu flags=0x%08X\n",
            (unsigned long long)source, (unsigned long long)target, flags);
    if (bytes_returned)
        *bytes_returned = 0;
    return S_OK;
}

int32_t FilterGetMessage(void *h, void *buffer, uint32_t size, void *ovl)
{
    char image[1024] = "", cmd[1024] = "", line[PATH_CHARS];
    unsigned long pid = (unsigned long)getpid(), ppid = (unsigned long)getppid();
    const char *given = getenv("FLTLIB_STUB_MESSAGE");
    unsigned char *msg = buffer;
    uint32_t pid32, ppid32;
    uint64_t id;
    if (h != PORT_HANDLE || !port.open)
        return E_HANDLE;
    if (size < MESSAGE_SIZE || !buffer || !ovl)
        return E_INVALIDARG;
    if (given && *given) {
        sscanf(given, "%lu|%lu|%1023[^|]|%1023[^\n]", &pid, &ppid, image, cmd);
        snprintf(line, sizeof line, "%s", image);
    } else {
        FILE *f;
        ssize_t n = readlink("/proc/self/exe", image, sizeof image - 1);
        image[n > 0 ? n : 0] = 0;
        snprintf(line, sizeof line, "\\??\\%s", image);
        if ((f = fopen("/proc/self/cmdline", "rb")) != NULL) {
            size_t k = fread(cmd, 1, sizeof cmd - 1, f), j;
            fclose(f);
            for (j = 0; j + 1 < k; j++)
                if (!cmd[j]) cmd[j] = ' ';
            cmd[k] = 0;
        }
    }
    pthread_mutex_lock(&port.lock);
    id = ++port.next_id;
    port.last_id = id;
    memset(msg, 0, MESSAGE_SIZE);
    pid32 = (uint32_t)pid;
    ppid32 = (uint32_t)ppid;
    memcpy(msg + 0, &(uint32_t){ 17 }, 4);   /* ReplyLength */
    memcpy(msg + 8, &id, 8);                 /* MessageId */
    memcpy(msg + 16, &pid32, 4);
    memcpy(msg + 20, &ppid32, 4);
    put_wide((uint16_t *)(msg + 24), line);
    put_wide((uint16_t *)(msg + 24 + 2 * PATH_CHARS), cmd);
    post(ovl, MESSAGE_SIZE, 0);
    pthread_mutex_unlock(&port.lock);
    fprintf(stderr, "[fltlib stub] queued message %llu: pid %lu %s\n", (unsigned long long)id, pid, line);
    return HR_IO_PENDING;
}

int32_t FilterReplyMessage(void *h, const void *reply, uint32_t size)
{
    uint64_t id;
    if (h != PORT_HANDLE || !port.open)
        return E_HANDLE;
    if (size < 17)
        return E_INVALIDARG;
    memcpy(&id, (const char *)reply + 8, 8);
    if (id == 0 || id != port.last_id)
        return HR_FLT_NO_WAITER_FOR_REPLY;
    fprintf(stderr, "[fltlib stub] reply to message %llu: safeToOpen=%d\n",
            (unsigned long long)id, ((const unsigned char *)reply)[16]);
    port.last_id = 0;
    return S_OK;
}

void *CreateIoCompletionPort(void *file, void *existing, uintptr_t key, uint32_t threads)
{
    if (file != PORT_HANDLE || !port.open) {
        errno = ERROR_INVALID_HANDLE;
        return NULL;
    }
    return IOCP_HANDLE;
}

int GetQueuedCompletionStatus(void *h, uint32_t *bytes, uintptr_t *key, void **ovl, uint32_t ms)
{
    completion_t c;
    *bytes = 0;
    *key = 0;
    *ovl = NULL;
    if (h != IOCP_HANDLE) {
        errno = ERROR_INVALID_HANDLE;
        return 0;
    }
    pthread_mutex_lock(&port.lock);
    while (port.open && port.count == 0)
        pthread_cond_wait(&port.cond, &port.lock); /* ms: INFINITE only */
    if (port.count == 0) {
        pthread_mutex_unlock(&port.lock);
        errno = ERROR_INVALID_HANDLE;
        return 0;
    }
    c = port.queue[0];
    memmove(port.queue, port.queue + 1, --port.count * sizeof(completion_t));
    pthread_mutex_unlock(&port.lock);
    *bytes = c.bytes;
    *ovl = c.ovl;
    errno = c.error;
    return c.error == 0;
}

int CancelIoEx(void *h, void *ovl)
{
    return h == PORT_HANDLE;
}

int CloseHandle(void *h)
{
    if (h == PORT_HANDLE) {
        pthread_mutex_lock(&port.lock);
        port.open = 0;
        port.count = 0;
        pthread_cond_broadcast(&port.cond);
        pthread_mutex_unlock(&port.lock);
        return 1;
    }
    return h == IOCP_HANDLE;
}
