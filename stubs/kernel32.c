/*
 * Stand-in for the one Windows kernel32 call that IniHelper makes, GetPrivateProfileString, so that
 * Mono on Linux finds it for DllImport("kernel32") as libkernel32.so. Built by ShopToolsServerless.csproj.
 * It finds the section and the key case-insensitively, copies the value cut to size-1 characters,
 * gives the default when either is missing, and returns the length copied.
 */
#include <ctype.h>
#include <stdio.h>
#include <string.h>
#include <strings.h>

static char *trim(char *text)
{
    char *end;
    while (isspace((unsigned char)*text))
        text++;
    end = text + strlen(text);
    while (end > text && isspace((unsigned char)end[-1]))
        *--end = '\0';
    return text;
}

static int copy_value(const char *value, char *retVal, int size)
{
    int length = (int)strlen(value);
    if (size <= 0)
        return 0;
    if (length > size - 1)
        length = size - 1;
    memcpy(retVal, value, length);
    retVal[length] = '\0';
    return length;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def, char *retVal, int size, const char *filePath)
{
    char buffer[4096];
    int inSection = 0;
    FILE *file = fopen(filePath, "r");

    while (file && fgets(buffer, sizeof buffer, file)) {
        char *line = trim(buffer);
        char *mark = strchr(line, line[0] == '[' ? ']' : '=');
        if (line[0] == '[' && mark) {
            *mark = '\0';
            inSection = strcasecmp(trim(line + 1), section) == 0;
        } else if (inSection && mark) {
            *mark = '\0';
            if (strcasecmp(trim(line), key) == 0) {
                fclose(file);
                return copy_value(trim(mark + 1), retVal, size);
            }
        }
    }
    if (file)
        fclose(file);
    return copy_value(def ? def : "", retVal, size);
}
