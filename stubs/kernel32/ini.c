/*
 * Stand-in for the two INI functions that the collage program imports from kernel32
 * (GetPrivateProfileString, WritePrivateProfileString), built as libkernel32.so so that Mono
 * finds it beside collage.exe. Sections and keys match without regard to case; a '\' in a
 * path is taken as '/'.
 */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

static char *unix_path(const char *path)
{
    char *p = strdup(path), *c;
    for (c = p; *c; c++)
        if (*c == '\\') *c = '/';
    return p;
}

/* Reads the whole file; NULL when it can't be opened. */
static char *read_file(const char *path)
{
    char *p = unix_path(path), *text;
    FILE *f = fopen(p, "rb");
    long size;
    free(p);
    if (!f) return NULL;
    fseek(f, 0, SEEK_END);
    size = ftell(f);
    fseek(f, 0, SEEK_SET);
    text = malloc(size + 1);
    size = (long)fread(text, 1, size, f);
    text[size] = 0;
    fclose(f);
    return text;
}

static char *trim(char *s)
{
    char *end;
    while (isspace((unsigned char)*s)) s++;
    end = s + strlen(s);
    while (end > s && isspace((unsigned char)end[-1])) *--end = 0;
    return s;
}

/* Is this line "[section]"? */
static int is_section(const char *line, size_t len, const char *section)
{
    size_t n = strlen(section);
    while (len && isspace((unsigned char)*line)) { line++; len--; }
    while (len && isspace((unsigned char)line[len - 1])) len--;
    return len == n + 2 && line[0] == '[' && line[len - 1] == ']' && strncasecmp(line + 1, section, n) == 0;
}

/* Is this line "key=..."? Sets *value to what follows '='. */
static int is_key(const char *line, size_t len, const char *key, const char **value)
{
    const char *eq = memchr(line, '=', len);
    size_t n = strlen(key), klen;
    if (!eq || line[0] == '[') return 0;
    while (line < eq && isspace((unsigned char)*line)) line++;
    klen = eq - line;
    while (klen && isspace((unsigned char)line[klen - 1])) klen--;
    *value = eq + 1;
    return klen == n && strncasecmp(line, key, n) == 0;
}

/*
 * Finds the key in the section: sets the value's start and length and returns 1. Either way,
 * *section_end is where a new key of the section goes (after its last non-blank line), or
 * NULL when there is no such section.
 */
static int find(const char *text, const char *section, const char *key,
                const char **value, size_t *vlen, const char **section_end)
{
    const char *line = text;
    int in_section = 0;
    *section_end = NULL;
    while (*line) {
        const char *eol = strchr(line, '\n');
        const char *next = eol ? eol + 1 : line + strlen(line);
        size_t len = eol ? (size_t)(eol - line) : strlen(line);
        const char *v;
        if (len && line[len - 1] == '\r') len--;
        if (is_section(line, len, section)) in_section = 1;
        else if (len && line[strspn(line, " \t")] == '[') in_section = 0;
        else if (in_section && is_key(line, len, key, &v)) {
            *value = v;
            *vlen = len - (v - line);
            return 1;
        }
        if (in_section && strspn(line, " \t\r") < len) *section_end = next;
        line = next;
    }
    return 0;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def,
                            char *buffer, int size, const char *path)
{
    char *text = read_file(path), *value;
    const char *found, *section_end;
    size_t len;
    if (size <= 0) { free(text); return 0; }
    if (text && find(text, section, key, &found, &len, &section_end)) {
        value = strndup(found, len);
    } else {
        value = strdup(def ? def : "");
    }
    free(text);
    found = trim(value);
    len = strlen(found);
    /* a value in matching quotes is given without them */
    if (len >= 2 && (found[0] == '"' || found[0] == '\'') && found[len - 1] == found[0]) { found++; len -= 2; }
    if (len > (size_t)size - 1) len = size - 1;
    memcpy(buffer, found, len);
    buffer[len] = 0;
    free(value);
    return (int)len;
}

long WritePrivateProfileString(const char *section, const char *key, const char *value, const char *path)
{
    char *text = read_file(path), *p = unix_path(path);
    FILE *f;
    const char *found = NULL, *insert;
    size_t vlen = 0;
    if (!text) text = strdup("");
    f = fopen(p, "wb");
    free(p);
    if (!f) { free(text); return 0; }
    if (find(text, section, key, &found, &vlen, &insert)) {
        /* replace the old value in place */
        fwrite(text, 1, found - text, f);
        fputs(value, f);
        fputs(found + vlen, f);
    } else if (insert) {
        /* add the key at the end of its section */
        fwrite(text, 1, insert - text, f);
        if (insert > text && insert[-1] != '\n') fputs("\r\n", f);
        fprintf(f, "%s=%s\r\n", key, value);
        fputs(insert, f);
    } else {
        /* add the section at the end of the file */
        fputs(text, f);
        if (*text && text[strlen(text) - 1] != '\n') fputs("\r\n", f);
        fprintf(f, "[%s]\r\n%s=%s\r\n", section, key, value);
    }
    fclose(f);
    free(text);
    return 1;
}
