/* A stand-in for the two functions of Windows' kernel32 that src/INI.cs calls,
 * GetPrivateProfileString and WritePrivateProfileString, for Mono on Linux: the build puts it
 * beside InfoWriter.exe as libkernel32.so, where DllImport("kernel32") finds it.
 * It reads and writes plain INI files of [section] lines and key=value lines. The path is used
 * as given; section and key names match without regard to case, as on Windows. */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

/* Where a key of a section stands in a file's text. */
typedef struct
{
    const char *section_end; /* after the section's last line that is not blank; NULL: no section */
    const char *line;        /* the key's line; NULL: no such key */
    const char *line_end;    /* after the key's line break */
    const char *value;
    const char *value_end;
} place;

/* The whole file, ended by a NUL; NULL when it cannot be read. */
static char *read_file(const char *path, size_t *length)
{
    FILE *file = fopen(path, "rb");
    char *text;
    long size;
    if (file == NULL)
        return NULL;
    fseek(file, 0, SEEK_END);
    size = ftell(file);
    fseek(file, 0, SEEK_SET);
    text = malloc(size + 1);
    *length = fread(text, 1, size, file);
    text[*length] = '\0';
    fclose(file);
    return text;
}

/* Drops the white space around [start, *end). */
static const char *trim(const char *start, const char **end)
{
    while (start < *end && isspace((unsigned char)*start))
        start++;
    while (*end > start && isspace((unsigned char)(*end)[-1]))
        (*end)--;
    return start;
}

static int same(const char *start, const char *end, const char *name)
{
    end = end ? end : start;
    start = trim(start, &end);
    return (size_t)(end - start) == strlen(name) && strncasecmp(start, name, end - start) == 0;
}

/* Finds the first section of that name, and the first line of that key in it. */
static place find(const char *text, const char *section, const char *key)
{
    place at = { NULL, NULL, NULL, NULL, NULL };
    const char *line = text;
    int inside = 0;
    while (*line)
    {
        const char *next = strchr(line, '\n');
        const char *end, *start, *equals;
        next = next ? next + 1 : line + strlen(line);
        end = next;
        start = trim(line, &end);
        if (start < end && *start == '[')
        {
            inside = at.section_end == NULL && same(start + 1, memchr(start, ']', end - start), section);
            if (inside)
                at.section_end = next;
        }
        else if (inside && start < end)
        {
            at.section_end = next;
            equals = memchr(start, '=', end - start);
            if (equals != NULL && at.line == NULL && same(start, equals, key))
            {
                at.line = line;
                at.line_end = next;
                at.value_end = end;
                at.value = trim(equals + 1, &at.value_end);
            }
        }
        line = next;
    }
    return at;
}

/* Copies the key's value, or the default where there is none, cut to size - 1 bytes and ended
 * by a NUL; returns the bytes copied. */
int GetPrivateProfileString(const char *section, const char *key, const char *def, char *buffer, int size, const char *path)
{
    size_t length = 0;
    char *text = read_file(path, &length);
    const char *value = def ? def : "";
    const char *value_end = value + strlen(value);
    int count;
    if (text != NULL)
    {
        place at = find(text, section, key);
        if (at.line != NULL)
        {
            value = at.value;
            value_end = at.value_end;
        }
    }
    count = (int)(value_end - value);
    if (count > size - 1)
        count = size - 1;
    memcpy(buffer, value, count);
    buffer[count] = '\0';
    free(text);
    return count;
}

/* Sets key=value in the section, making the file, the section and the key as needed and
 * keeping every other line; a NULL value deletes the key. Returns 0 when the file cannot be
 * written. */
long WritePrivateProfileString(const char *section, const char *key, const char *value, const char *path)
{
    size_t length = 0;
    char *text = read_file(path, &length);
    const char *rest;
    FILE *file;
    place at;
    if (text == NULL)
        text = calloc(1, 1);
    at = find(text, section, key);
    rest = at.line ? at.line : at.section_end ? at.section_end : text + length;
    file = fopen(path, "wb");
    if (file == NULL)
    {
        free(text);
        return 0;
    }
    fwrite(text, 1, rest - text, file);
    if (rest > text && rest[-1] != '\n')
        fputs("\r\n", file);
    if (at.section_end == NULL && value != NULL)
        fprintf(file, "[%s]\r\n", section);
    if (value != NULL)
        fprintf(file, "%s=%s\r\n", key, value);
    fputs(at.line ? at.line_end : rest, file);
    fclose(file);
    free(text);
    return 1;
}
