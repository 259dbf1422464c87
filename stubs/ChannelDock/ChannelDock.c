/* Stand-in for the channel SDK's ChannelDockDLL.dll (the sign-in service), built as
 * libChannelDockDLL.so. gameInit succeeds unless appId or packageId is empty; gameLogin signs in
 * the user whose LoginData JSON is in the environment variable CHANNELDOCK_LOGIN, and fails when it
 * is unset. The messages handed to the callbacks are UTF-8 C strings. */
#include <stdio.h>
#include <stdlib.h>

typedef void (*SdkCallback)(const char *message);

static int s_Platform;
static int s_Release;

void setPlatformAndMode(int isRelease, int platform)
{
    s_Release = isRelease;
    s_Platform = platform;
    printf("ChannelDock: platform %d, %s\n", platform, isRelease ? "release" : "debug");
    fflush(stdout);
}

void gameInit(const char *packageId, const char *packageName, const char *appName, const char *appId,
              const char *appSecret, const char *promoteId, SdkCallback initSuccess, SdkCallback initFail)
{
    if (!appId || !*appId || !packageId || !*packageId) {
        initFail("{\"code\":1,\"msg\":\"appId or packageId is empty\"}");
        return;
    }
    char message[512];
    snprintf(message, sizeof message, "{\"code\":0,\"appId\":\"%.100s\",\"packageId\":\"%.100s\"}", appId, packageId);
    initSuccess(message);
}

void gameLogin(void *parent, SdkCallback loginSuccess, SdkCallback loginFail)
{
    const char *login = getenv("CHANNELDOCK_LOGIN");
    if (!login || !*login) {
        loginFail("{\"code\":1,\"msg\":\"not signed in: CHANNELDOCK_LOGIN is unset\"}");
        return;
    }
    loginSuccess(login);
}
