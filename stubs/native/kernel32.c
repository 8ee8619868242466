/*
 * Stand-in for kernel32's GetPrivateProfileStringW and WritePrivateProfileStringW, the two INI
 * file calls behind the DllImports of PacerFunctions.cs, built as libkernel32.so beside the exe.
 * Mono hands the VBByRefStr strings over as UTF-8 char* and copies the returned buffer back; file
 * names may use backslashes. As on Windows, section and key names are case-insensitive, Get copies
 * the value (or the default) and returns its length, and Write creates the file, section or key
 * as needed and returns nonzero on success.
 */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

#define MAX_LINES 4096
#define MAX_LINE 1024

/* The lines of the INI file, read anew by each call. */
static char lines[MAX_LINES][MAX_LINE];

static void unix_path(const char *name, char *path, size_t size)
{
    size_t i;
    for (i = 0; name[i] != '\0' && i + 1 < size; i++)
        path[i] = name[i] == '\\' ? '/' : name[i];
    path[i] = '\0';
}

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

/* The section name of a "[name]" line, or NULL for any other line. */
static char *section_of(char *line)
{
    char *text = trim(line), *close;
    if (*text != '[' || (close = strchr(text, ']')) == NULL)
        return NULL;
    *close = '\0';
    return trim(text + 1);
}

/* Splits a "key=value" line; returns the key, or NULL when there is no '='. */
static char *key_of(char *line, char **value)
{
    char *equals = strchr(line, '=');
    if (equals == NULL)
        return NULL;
    *equals = '\0';
    *value = trim(equals + 1);
    return trim(line);
}

static int read_lines(const char *path)
{
    FILE *file = fopen(path, "r");
    int count = 0;
    if (file == NULL)
        return 0;
    while (count < MAX_LINES && fgets(lines[count], MAX_LINE, file) != NULL)
    {
        lines[count][strcspn(lines[count], "\r\n")] = '\0';
        count++;
    }
    fclose(file);
    return count;
}

int GetPrivateProfileStringW(const char *section, const char *key, const char *deflt,
                             char *returned, int size, const char *filename)
{
    char path[MAX_LINE], work[MAX_LINE], *name, *value;
    const char *found = deflt;
    int count, i, in_section = 0, length;

    unix_path(filename, path, sizeof path);
    count = read_lines(path);
    for (i = 0; i < count && found == deflt; i++)
    {
        strcpy(work, lines[i]);
        if ((name = section_of(work)) != NULL)
            in_section = strcasecmp(name, section) == 0;
        else if (in_section && (name = key_of(work, &value)) != NULL && strcasecmp(name, key) == 0)
            found = value;
    }
    if (size <= 0)
        return 0;
    length = (int)strlen(found);
    if (length > size - 1)
        length = size - 1;
    memcpy(returned, found, length);
    returned[length] = '\0';
    return length;
}

int WritePrivateProfileStringW(const char *section, const char *key, const char *string,
                               const char *filename)
{
    char path[MAX_LINE], work[MAX_LINE], *name, *value;
    int count, i, in_section = 0, section_end = -1, key_line = -1;
    FILE *file;

    unix_path(filename, path, sizeof path);
    count = read_lines(path);
    for (i = 0; i < count && key_line < 0; i++)
    {
        strcpy(work, lines[i]);
        if ((name = section_of(work)) != NULL)
        {
            in_section = strcasecmp(name, section) == 0;
            if (in_section)
                section_end = i + 1;
        }
        else if (in_section && (name = key_of(work, &value)) != NULL)
        {
            if (strcasecmp(name, key) == 0)
                key_line = i;
            section_end = i + 1;
        }
    }

    file = fopen(path, "w");
    if (file == NULL)
        return 0;
    for (i = 0; i < count; i++)
    {
        if (i == key_line)
            fprintf(file, "%s=%s\n", key, string);
        else
            fprintf(file, "%s\n", lines[i]);
        if (i + 1 == section_end && key_line < 0)
            fprintf(file, "%s=%s\n", key, string);
    }
    if (section_end < 0)
        fprintf(file, "[%s]\n%s=%s\n", section, key, string);
    return fclose(file) == 0;
}
