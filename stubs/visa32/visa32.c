/*
 * Stand-in for the native VISA library (visa32.dll), which is not on these machines.
 * Only the functions that src/visactrl.cs calls, with its signatures, and only raw socket
 * resources: TCPIP[board]::host::port::SOCKET. Status values as visa.h has them.
 * Built by stubs/bench into libvisa32.so; Mono loads it for "visa32.dll" through
 * LD_LIBRARY_PATH.
 */
#include <errno.h>
#include <netdb.h>
#include <poll.h>
#include <string.h>
#include <strings.h>
#include <sys/socket.h>
#include <time.h>
#include <unistd.h>

typedef unsigned int ViUInt32;
typedef int ViStatus;

#define VI_SUCCESS 0
#define VI_SUCCESS_TERM_CHAR 0x3FFF0005
#define VI_SUCCESS_MAX_CNT 0x3FFF0006
#define VI_ERROR_INV_OBJECT ((ViStatus)0xBFFF000E)
#define VI_ERROR_RSRC_NFOUND ((ViStatus)0xBFFF0011)
#define VI_ERROR_TMO ((ViStatus)0xBFFF0015)
#define VI_ERROR_NSUP_ATTR ((ViStatus)0xBFFF001D)
#define VI_ERROR_ALLOC ((ViStatus)0xBFFF003C)
#define VI_ERROR_IO ((ViStatus)0xBFFF003E)
#define VI_ERROR_CONN_LOST ((ViStatus)0xBFFF00A6)

#define VI_ATTR_TERMCHAR 0x3FFF0018
#define VI_ATTR_TMO_VALUE 0x3FFF001A
#define VI_ATTR_TERMCHAR_EN 0x3FFF0038

#define MAX_OBJECTS 64

/* An object is a resource manager (rm == 0) or a socket session opened through one. */
struct object {
    int used;
    ViUInt32 rm;
    int fd;
    ViUInt32 timeout;
    ViUInt32 termchar;
    ViUInt32 termchar_en;
    char buf[4096];
    int start, end;
};

static struct object objects[MAX_OBJECTS];

/* Handles are the table index plus one, so that 0 stays "no session". */
static struct object *lookup(ViUInt32 vi)
{
    if (vi == 0 || vi > MAX_OBJECTS || !objects[vi - 1].used)
        return NULL;
    return &objects[vi - 1];
}

static long long now_ms(void)
{
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    return ts.tv_sec * 1000LL + ts.tv_nsec / 1000000;
}

static ViUInt32 allocate(void)
{
    int i;
    for (i = 0; i < MAX_OBJECTS; i++) {
        if (!objects[i].used) {
            memset(&objects[i], 0, sizeof(objects[i]));
            objects[i].used = 1;
            objects[i].fd = -1;
            return i + 1;
        }
    }
    return 0;
}

static void release(struct object *o)
{
    if (o->fd >= 0)
        close(o->fd);
    o->used = 0;
}

ViStatus viOpenDefaultRM(ViUInt32 *rm)
{
    *rm = allocate();
    return *rm ? VI_SUCCESS : VI_ERROR_ALLOC;
}

/* Resource strings: TCPIP[board]::host::port::SOCKET, without regard to case. */
static int parse_socket_resource(const char *resource, char *host, size_t hostlen, char *port, size_t portlen)
{
    const char *p, *q, *r;
    if (strncasecmp(resource, "TCPIP", 5) != 0)
        return 0;
    p = strstr(resource, "::");
    if (!p)
        return 0;
    p += 2;
    q = strstr(p, "::");
    if (!q || (size_t)(q - p) >= hostlen)
        return 0;
    memcpy(host, p, q - p);
    host[q - p] = 0;
    q += 2;
    r = strstr(q, "::");
    if (!r || (size_t)(r - q) >= portlen || strcasecmp(r + 2, "SOCKET") != 0)
        return 0;
    memcpy(port, q, r - q);
    port[r - q] = 0;
    return 1;
}

ViStatus viOpen(ViUInt32 rm, const char *resource, ViUInt32 mode, ViUInt32 timeout, ViUInt32 *session)
{
    char host[256], port[16];
    struct addrinfo hints, *res, *ai;
    struct object *o;
    int fd = -1;
    ViUInt32 vi;

    (void)mode;
    (void)timeout;
    *session = 0;
    o = lookup(rm);
    if (!o || o->rm != 0)
        return VI_ERROR_INV_OBJECT;
    if (!parse_socket_resource(resource, host, sizeof(host), port, sizeof(port)))
        return VI_ERROR_RSRC_NFOUND;

    memset(&hints, 0, sizeof(hints));
    hints.ai_family = AF_UNSPEC;
    hints.ai_socktype = SOCK_STREAM;
    if (getaddrinfo(host, port, &hints, &res) != 0)
        return VI_ERROR_RSRC_NFOUND;
    for (ai = res; ai; ai = ai->ai_next) {
        fd = socket(ai->ai_family, ai->ai_socktype, ai->ai_protocol);
        if (fd < 0)
            continue;
        if (connect(fd, ai->ai_addr, ai->ai_addrlen) == 0)
            break;
        close(fd);
        fd = -1;
    }
    freeaddrinfo(res);
    if (fd < 0)
        return VI_ERROR_RSRC_NFOUND;

    vi = allocate();
    if (!vi) {
        close(fd);
        return VI_ERROR_ALLOC;
    }
    o = &objects[vi - 1];
    o->rm = rm;
    o->fd = fd;
    o->timeout = 2000;
    o->termchar = '\n';
    *session = vi;
    return VI_SUCCESS;
}

/* Closing a resource manager closes every session opened through it. */
ViStatus viClose(ViUInt32 vi)
{
    struct object *o = lookup(vi);
    int i;
    if (!o)
        return VI_ERROR_INV_OBJECT;
    if (o->rm == 0) {
        for (i = 0; i < MAX_OBJECTS; i++)
            if (objects[i].used && objects[i].rm == vi)
                release(&objects[i]);
    }
    release(o);
    return VI_SUCCESS;
}

ViStatus viWrite(ViUInt32 vi, const char *buffer, ViUInt32 count, ViUInt32 *retCount)
{
    struct object *o = lookup(vi);
    ViUInt32 sent = 0;
    ssize_t n;
    *retCount = 0;
    if (!o || o->fd < 0)
        return VI_ERROR_INV_OBJECT;
    while (sent < count) {
        n = send(o->fd, buffer + sent, count - sent, MSG_NOSIGNAL);
        if (n < 0 && errno == EINTR)
            continue;
        if (n <= 0)
            return VI_ERROR_IO;
        sent += n;
    }
    *retCount = sent;
    return VI_SUCCESS;
}

/*
 * Reads at most count bytes: up to and including the termination character while
 * VI_ATTR_TERMCHAR_EN is on, else until count; like VISA, it adds no NUL after them. Mono's
 * signals interrupt poll and recv (EINTR): they are resumed within the timeout.
 */
ViStatus viRead(ViUInt32 vi, char *buffer, ViUInt32 count, ViUInt32 *retCount)
{
    struct object *o = lookup(vi);
    struct pollfd pfd;
    ViUInt32 n = 0;
    ssize_t got;
    long long deadline;
    int ready;
    char c;
    *retCount = 0;
    if (!o || o->fd < 0)
        return VI_ERROR_INV_OBJECT;
    deadline = now_ms() + o->timeout;
    while (n < count) {
        if (o->start == o->end) {
            pfd.fd = o->fd;
            pfd.events = POLLIN;
            ready = poll(&pfd, 1, (int)(deadline > now_ms() ? deadline - now_ms() : 0));
            if (ready < 0 && errno == EINTR)
                continue;
            if (ready <= 0) {
                *retCount = n;
                return VI_ERROR_TMO;
            }
            got = recv(o->fd, o->buf, sizeof(o->buf), 0);
            if (got < 0 && errno == EINTR)
                continue;
            if (got <= 0) {
                *retCount = n;
                return VI_ERROR_CONN_LOST;
            }
            o->start = 0;
            o->end = (int)got;
        }
        c = o->buf[o->start++];
        buffer[n++] = c;
        if (o->termchar_en && (unsigned char)c == (o->termchar & 0xFF)) {
            *retCount = n;
            return VI_SUCCESS_TERM_CHAR;
        }
    }
    *retCount = n;
    return VI_SUCCESS_MAX_CNT;
}

ViStatus viSetAttribute(ViUInt32 vi, ViUInt32 attribute, ViUInt32 value)
{
    struct object *o = lookup(vi);
    if (!o || o->rm == 0)
        return VI_ERROR_INV_OBJECT;
    switch (attribute) {
    case VI_ATTR_TERMCHAR: o->termchar = value; break;
    case VI_ATTR_TERMCHAR_EN: o->termchar_en = value; break;
    case VI_ATTR_TMO_VALUE: o->timeout = value; break;
    default: return VI_ERROR_NSUP_ATTR;
    }
    return VI_SUCCESS;
}

ViStatus viGetAttribute(ViUInt32 vi, ViUInt32 attribute, ViUInt32 *value)
{
    struct object *o = lookup(vi);
    if (!o || o->rm == 0)
        return VI_ERROR_INV_OBJECT;
    switch (attribute) {
    case VI_ATTR_TERMCHAR: *value = o->termchar; break;
    case VI_ATTR_TERMCHAR_EN: *value = o->termchar_en; break;
    case VI_ATTR_TMO_VALUE: *value = o->timeout; break;
    default: return VI_ERROR_NSUP_ATTR;
    }
    return VI_SUCCESS;
}
