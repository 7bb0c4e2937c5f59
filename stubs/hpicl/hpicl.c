/*
 * Stand-in for hpicl.dll, the native pipe library that 002's ManagedComLibrary.ComLibrary imports
 * (StartPipe, StopPipe, SendPipeMessage, RegisterForMessage); the library is not in the repo.
 * Built by .ci/run into libhpicl.so, which Mono loads for "hpicl.dll" from the assembly's folder.
 *
 * Each pipe is a real local pipe named after the pipe name: the Unix socket
 * $TMPDIR/CoreFxPipe_<name> (TMPDIR defaults to /tmp), where the caller of the client listens, as
 * .NET's NamedPipeServerStream(<name>) does on Linux. This side connects to it. Each message is one
 * frame: int32 id, int32 length, then that many bytes of text (machine byte order). Frames that the
 * caller sends back go to the callback registered for their id, as NUL-terminated text.
 */
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/socket.h>
#include <sys/un.h>
#include <unistd.h>

typedef void (*PipeCallback)(char *content);

#define MAX_PIPES 8
#define MAX_CALLBACKS 32

struct pipe {
    char name[80];
    int fd;
    pthread_t reader;
    int ncallbacks;
    int ids[MAX_CALLBACKS];
    PipeCallback callbacks[MAX_CALLBACKS];
};

static struct pipe pipes[MAX_PIPES];
static int npipes;
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

static struct pipe *find(const char *name)
{
    for (int i = 0; i < npipes; i++)
        if (strcmp(pipes[i].name, name) == 0)
            return &pipes[i];
    if (npipes == MAX_PIPES || strlen(name) >= sizeof pipes[0].name)
        return NULL;
    struct pipe *p = &pipes[npipes++];
    strcpy(p->name, name);
    p->fd = -1;
    return p;
}

static int read_full(int fd, void *buf, size_t n)
{
    for (size_t done = 0; done < n;) {
        ssize_t r = read(fd, (char *)buf + done, n - done);
        if (r <= 0)
            return 0;
        done += r;
    }
    return 1;
}

static void *read_messages(void *arg)
{
    struct pipe *p = arg;
    int fd = p->fd;
    int32_t head[2];
    while (read_full(fd, head, sizeof head) && head[1] >= 0) {
        char *text = malloc(head[1] + 1);
        if (!text || !read_full(fd, text, head[1])) {
            free(text);
            break;
        }
        text[head[1]] = 0;
        PipeCallback callback = NULL;
        pthread_mutex_lock(&lock);
        for (int i = 0; i < p->ncallbacks; i++)
            if (p->ids[i] == head[0])
                callback = p->callbacks[i];
        pthread_mutex_unlock(&lock);
        if (callback)
            callback(text);
        free(text);
    }
    return NULL;
}

/* Connects when not connected yet; called with the lock held. */
static int open_pipe(struct pipe *p)
{
    if (p->fd >= 0)
        return 1;
    struct sockaddr_un addr = { .sun_family = AF_UNIX };
    const char *tmp = getenv("TMPDIR");
    snprintf(addr.sun_path, sizeof addr.sun_path, "%s/CoreFxPipe_%s", tmp && *tmp ? tmp : "/tmp", p->name);
    int fd = socket(AF_UNIX, SOCK_STREAM, 0);
    if (fd < 0)
        return 0;
    if (connect(fd, (struct sockaddr *)&addr, sizeof addr) != 0) {
        close(fd);
        return 0;
    }
    p->fd = fd;
    pthread_create(&p->reader, NULL, read_messages, p);
    return 1;
}

void StartPipe(const char *pipeName)
{
    pthread_mutex_lock(&lock);
    struct pipe *p = find(pipeName);
    if (p)
        open_pipe(p);
    pthread_mutex_unlock(&lock);
}

int StopPipe(const char *pipeName)
{
    pthread_mutex_lock(&lock);
    struct pipe *p = find(pipeName);
    int fd = p ? p->fd : -1;
    pthread_t reader = p ? p->reader : 0;
    if (p)
        p->fd = -1;
    pthread_mutex_unlock(&lock);
    if (fd < 0)
        return 1;
    shutdown(fd, SHUT_RDWR);
    pthread_join(reader, NULL);
    close(fd);
    return 0;
}

/* Returns 0 (OK) when the whole frame was written, else 1 (FALSE). */
int SendPipeMessage(const char *pipeName, int msgId, const char *content, int32_t size)
{
    int32_t length = content && size > 0 ? (int32_t)strnlen(content, size) : 0;
    char *frame = malloc(8 + length);
    if (!frame)
        return 1;
    memcpy(frame, &msgId, 4);
    memcpy(frame + 4, &length, 4);
    if (length)
        memcpy(frame + 8, content, length);

    int result = 1;
    pthread_mutex_lock(&lock);
    struct pipe *p = find(pipeName);
    if (p && open_pipe(p)) {
        size_t done = 0;
        while (done < 8 + (size_t)length) {
            ssize_t w = send(p->fd, frame + done, 8 + length - done, MSG_NOSIGNAL);
            if (w <= 0)
                break;
            done += w;
        }
        result = done == 8 + (size_t)length ? 0 : 1;
    }
    pthread_mutex_unlock(&lock);
    free(frame);
    return result;
}

void RegisterForMessage(const char *pipeName, int msgId, PipeCallback callback)
{
    pthread_mutex_lock(&lock);
    struct pipe *p = find(pipeName);
    if (p && p->ncallbacks < MAX_CALLBACKS) {
        p->ids[p->ncallbacks] = msgId;
        p->callbacks[p->ncallbacks++] = callback;
    }
    pthread_mutex_unlock(&lock);
}
