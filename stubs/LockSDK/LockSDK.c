/*
 * LockSDK 替身：代替门锁厂商的 LockSDK.dll（32位 Windows DLL，驱动门锁发卡器设备）。
 * 只有 IXDENIA.CardRW.YGSV33.32 调用的七个函数，返回 YGSV33 的 EReturnValue 代码。
 * 发卡器上的卡是一个文件：路径取环境变量 LOCKSDK_CARD，默认是程序旁边的 card.txt。
 * 空文件是一张空白卡；卡的内容每行一项：卡号、房号、入住时间、离店时间、制卡标志。
 * 构建：gcc -shared -fPIC -o LockSDK.dll.so LockSDK.c （.NET 在 Linux 上找 LockSDK.dll 时用这个名字）
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include <unistd.h>

enum { 操作成功 = 1, 没检测到卡片 = -1, 无效卡 = -3, 端口未打开 = -6, 无效参数 = -8 };

#define FIELD 32

typedef struct {
    char snr[FIELD], room[FIELD], in[FIELD], out[FIELD];
    int flags;
} Card;

static int configured = 0;

static const char *card_path(void)
{
    static char path[4096];
    const char *env = getenv("LOCKSDK_CARD");
    if (env && *env)
        return env;
    ssize_t n = readlink("/proc/self/exe", path, sizeof(path) - 16);
    if (n <= 0)
        return "card.txt";
    path[n] = 0;
    char *slash = strrchr(path, '/');
    strcpy(slash ? slash + 1 : path, "card.txt");
    return path;
}

static void read_line(FILE *f, char *buf)
{
    buf[0] = 0;
    if (fgets(buf, FIELD, f))
        buf[strcspn(buf, "\r\n")] = 0;
}

/* 读卡文件；返回 0 表示没有卡 */
static int load(Card *c)
{
    FILE *f = fopen(card_path(), "r");
    char flags[FIELD];
    if (!f)
        return 0;
    memset(c, 0, sizeof(*c));
    read_line(f, c->snr);
    read_line(f, c->room);
    read_line(f, c->in);
    read_line(f, c->out);
    read_line(f, flags);
    c->flags = atoi(flags);
    fclose(f);
    return 1;
}

/* 端口已打开且发卡器上有卡时读出卡 */
static int open_card(Card *c)
{
    if (!configured)
        return 端口未打开;
    return load(c) ? 操作成功 : 没检测到卡片;
}

static void save(const Card *c)
{
    FILE *f = fopen(card_path(), "w");
    if (!f)
        return;
    if (c->room[0])
        fprintf(f, "%s\n%s\n%s\n%s\n%d\n", c->snr, c->room, c->in, c->out, c->flags);
    else
        fprintf(f, "%s\n", c->snr);
    fclose(f);
}

/* 卡号由卡自己保存，空白卡第一次用时生成 */
static void ensure_snr(Card *c)
{
    if (c->snr[0])
        return;
    srand((unsigned)time(NULL) ^ (unsigned)getpid());
    snprintf(c->snr, FIELD, "%04X%04X", rand() & 0xFFFF, rand() & 0xFFFF);
}

static void copy(char *dst, const char *src)
{
    snprintf(dst, FIELD, "%s", src ? src : "");
}

int TP_Configuration(short lockType)
{
    if (lockType != 4 && lockType != 5)
        return 无效参数;
    configured = 1;
    return 操作成功;
}

int TP_MakeGuestCardEx(char *card_snr, const char *room_no, const char *checkin_time, const char *checkout_time, int iflags)
{
    Card c;
    int ret = open_card(&c);
    if (ret != 操作成功)
        return ret;
    if (!room_no || !*room_no)
        return 无效参数;
    ensure_snr(&c);
    copy(c.room, room_no);
    copy(c.in, checkin_time);
    copy(c.out, checkout_time);
    c.flags = iflags;
    save(&c);
    strcpy(card_snr, c.snr);
    return 操作成功;
}

int TP_MakeGuestCard(char *card_snr, const char *room_no, const char *checkin_time, const char *checkout_time, short iflags)
{
    return TP_MakeGuestCardEx(card_snr, room_no, checkin_time, checkout_time, iflags);
}

int TP_ReadGuestCardEx(char *card_snr, char *room_no, char *checkin_time, char *checkout_time, int *iflags)
{
    Card c;
    int ret = open_card(&c);
    if (ret != 操作成功)
        return ret;
    if (!c.room[0])
        return 无效卡;
    strcpy(card_snr, c.snr);
    strcpy(room_no, c.room);
    strcpy(checkin_time, c.in);
    strcpy(checkout_time, c.out);
    if (iflags)
        *iflags = c.flags;
    return 操作成功;
}

int TP_ReadGuestCard(char *card_snr, char *room_no, char *checkin_time, char *checkout_time)
{
    return TP_ReadGuestCardEx(card_snr, room_no, checkin_time, checkout_time, NULL);
}

int TP_CancelCard(char *card_snr)
{
    Card c;
    int ret = open_card(&c);
    if (ret != 操作成功)
        return ret;
    ensure_snr(&c);
    c.room[0] = 0;
    save(&c);
    strcpy(card_snr, c.snr);
    return 操作成功;
}

int TP_GetCardSnr(char *card_snr)
{
    Card c;
    int ret = open_card(&c);
    if (ret != 操作成功)
        return ret;
    ensure_snr(&c);
    save(&c);
    strcpy(card_snr, c.snr);
    return 操作成功;
}
