/*
 * Stand-in for the program that starts the client and reads its result (the client's caller).
 * Listens on the pipe that the stand-in hpicl library connects to ($TMPDIR/CoreFxPipe_<name>,
 * name hpiSTpipe unless given as the argument), prints "listening <name>", then "<id> <text>" for
 * each message received, and ends after the exit message 9999.
 * Built by .ci/run into hpiclpeer.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <sys/socket.h>
#include <sys/un.h>
#include <unistd.h>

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

int main(int argc, char **argv)
{
    const char *name = argc > 1 ? argv[1] : "hpiSTpipe";
    const char *tmp = getenv("TMPDIR");
    struct sockaddr_un addr = { .sun_family = AF_UNIX };
    snprintf(addr.sun_path, sizeof addr.sun_path, "%s/CoreFxPipe_%s", tmp && *tmp ? tmp : "/tmp", name);
    unlink(addr.sun_path);
    int server = socket(AF_UNIX, SOCK_STREAM, 0);
    if (server < 0 || bind(server, (struct sockaddr *)&addr, sizeof addr) != 0 || listen(server, 1) != 0) {
        perror(addr.sun_path);
        return 1;
    }
    printf("listening %s\n", name);
    fflush(stdout);

    for (;;) {
        int client = accept(server, NULL, NULL);
        if (client < 0)
            continue;
        int32_t head[2];
        while (read_full(client, head, sizeof head) && head[1] >= 0) {
            char *text = malloc(head[1] + 1);
            if (!text || !read_full(client, text, head[1])) {
                free(text);
                break;
            }
            text[head[1]] = 0;
            printf("%d %s\n", head[0], text);
            fflush(stdout);
            free(text);
            if (head[0] == 9999) {
                close(client);
                unlink(addr.sun_path);
                return 0;
            }
        }
        close(client);
    }
}
