/*
 * Stand-in for the hotkey calls of Windows' user32.dll, which Linux does not have. The build
 * compiles it into libuser32.so beside each assembly, where Mono finds it for
 * DllImport("user32.dll"). It keeps the registrations in a table in memory and delivers no key
 * presses.
 */
#define MAX_HOTKEYS 256

struct hotkey
{
    void *window;
    int id;
    unsigned int modifiers;
    unsigned int key;
    int used;
};

static struct hotkey table[MAX_HOTKEYS];

/* Fails (0) where the same modifiers and key are registered already, or the table is full. */
int RegisterHotKey(void *window, int id, unsigned int modifiers, unsigned int key)
{
    int free_slot = -1;
    for (int i = 0; i < MAX_HOTKEYS; i++)
    {
        if (!table[i].used)
        {
            if (free_slot < 0) free_slot = i;
        }
        else if (table[i].modifiers == modifiers && table[i].key == key)
        {
            return 0;
        }
    }
    if (free_slot < 0) return 0;
    table[free_slot].window = window;
    table[free_slot].id = id;
    table[free_slot].modifiers = modifiers;
    table[free_slot].key = key;
    table[free_slot].used = 1;
    return 1;
}

/* Drops the window's entry with that id; non-zero where there was one. */
int UnregisterHotKey(void *window, int id)
{
    for (int i = 0; i < MAX_HOTKEYS; i++)
    {
        if (table[i].used && table[i].window == window && table[i].id == id)
        {
            table[i].used = 0;
            return 1;
        }
    }
    return 0;
}
