/* Stand-in for ole32's CoCreateInstance and for the offload server's COM objects, so that the
 * declarations in src/ run under Mono on Linux, which looks up ole32.dll as libole32.so.
 * Built with gcc into stubs/libole32.so; the README's commands put stubs/ on LD_LIBRARY_PATH.
 *
 * It does the server's work on files. The camera storage is the folder named by OFFLOAD_CAMERAS,
 * read at each use: each subfolder is a camera, and each file in it one of its acquisitions, named
 * by its AcquisitionId. A real server works on its own; this one catches up at each GetOffloadInfo:
 * it raises the application's connection state and each camera's availability where they changed,
 * then runs each scheduled job whose camera is available by moving its file into the job's
 * Location folder. Vtables follow the declaration order in src/. */
#define _GNU_SOURCE
#include <dirent.h>
#include <iconv.h>
#include <stddef.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <sys/statvfs.h>

typedef int32_t HRESULT;
typedef struct { uint32_t Data1; uint16_t Data2, Data3; uint8_t Data4[8]; } GUID;
typedef void *const *Vtbl;
typedef Vtbl *Unknown; /* an interface pointer: it points at its vtable pointer */

#define S_OK 0
#define E_NOTIMPL ((HRESULT)0x80004001)
#define E_NOINTERFACE ((HRESULT)0x80004002)
#define REGDB_E_CLASSNOTREG ((HRESULT)0x80040154)
#define CONNECT_E_NOCONNECTION ((HRESULT)0x80040200)
#define CONNECT_E_CANNOTCONNECT ((HRESULT)0x80040202)
#define HRESULT_FILE_NOT_FOUND ((HRESULT)0x80070002)

enum { CONNECTED = 0, DISCONNECTED = 1 };   /* enConnectionState */
enum { UNAVAILABLE = 0, AVAILABLE = 1 };    /* enOffloadAvailabilityState */
enum { SCHEDULED = 0, RUNNING = 1, FINISHED_OK = 2 }; /* enJobState */

static const GUID IID_IUnknown = {0x00000000, 0x0000, 0x0000, {0xC0, 0, 0, 0, 0, 0, 0, 0x46}};
static const GUID IID_IConnectionPointContainer = {0xB196B284, 0xBAB4, 0x101A, {0xB6, 0x9C, 0x00, 0xAA, 0x00, 0x34, 0x1D, 0x07}};
static const GUID IID_IConnectionPoint = {0xB196B286, 0xBAB4, 0x101A, {0xB6, 0x9C, 0x00, 0xAA, 0x00, 0x34, 0x1D, 0x07}};
static const GUID CLSID_OffloadApplication2Class = {0xAD81FC26, 0xA8A6, 0x4707, {0x8C, 0x13, 0xEA, 0x15, 0x3C, 0x91, 0x34, 0xCB}};
static const GUID IID_IOffloadApplication2 = {0x6B6107DA, 0x9C93, 0x4AFD, {0x8F, 0x74, 0x65, 0xD6, 0xAC, 0xA7, 0xC6, 0xFA}};
static const GUID IID_IOffloadInfo = {0xBDE57F8E, 0xA3C9, 0x44DA, {0xBA, 0xEF, 0x9E, 0xBE, 0x58, 0xCA, 0x51, 0x7D}};
static const GUID IID_IOffloadCamera = {0x2E623C5B, 0x7A61, 0x4732, {0xA7, 0x2D, 0x70, 0x47, 0xEC, 0xB8, 0x3B, 0xB0}};
static const GUID IID_OffloadJob = {0x6A9DEC6F, 0x1836, 0x4AC4, {0x9F, 0x28, 0xF2, 0x16, 0xA2, 0xB8, 0x7C, 0x3D}};
static const GUID IID__IOffloadApplicationEvents = {0x4FCD06B5, 0xA679, 0x4080, {0x9E, 0x46, 0x0A, 0x93, 0xB3, 0x4D, 0x2E, 0x58}};
static const GUID IID__IOffloadCameraEvents = {0x51B63241, 0xA035, 0x46B2, {0xA0, 0xBD, 0x74, 0x8E, 0x97, 0x7F, 0xD5, 0xC4}};
static const GUID IID__IOffloadJobEvents = {0xC5334C74, 0x4898, 0x498D, {0xA8, 0x9B, 0xF5, 0x68, 0xBB, 0xC8, 0x8C, 0x77}};

typedef struct Sink { Unknown unknown; uint32_t cookie; struct Sink *next; } Sink;

/* One struct for the application, the offload info, a camera and a job. Each holds its one
 * connection point, which shares the object's reference count. */
typedef struct Object {
    Vtbl vtbl;                    /* the object's own interface, and its IUnknown */
    Vtbl container;               /* IConnectionPointContainer */
    Vtbl point;                   /* IConnectionPoint */
    uint32_t refs;
    const GUID *iid;              /* the own interface */
    const GUID *source;           /* the source interface; NULL for the offload info */
    Sink *sinks;
    uint32_t cookies;
    int state;                    /* the state last raised (-1 before the first); a job's state */
    char *name;                   /* a camera's name; a job's AcquisitionId */
    char *location;               /* a job's Location */
    struct Object *camera;        /* a job's camera, held */
    struct Object *app;           /* the application that handed out a camera, not held */
    struct Object *next;          /* in the application's list of cameras or of jobs */
    struct Object *cameras, *jobs; /* what an application handed out, held */
} Object;

#define OBJECT(pointer, field) ((Object *)((char *)(pointer) - offsetof(Object, field)))

static int same(const GUID *a, const GUID *b) { return memcmp(a, b, sizeof(GUID)) == 0; }

static HRESULT call_query(Unknown u, const GUID *iid, Unknown *out) {
    return ((HRESULT (*)(Unknown, const GUID *, Unknown *))(*u)[0])(u, iid, out);
}

static void call_release(Unknown u) { ((uint32_t (*)(Unknown))(*u)[2])(u); }

static uint32_t add_ref(Object *o) { return __atomic_add_fetch(&o->refs, 1, __ATOMIC_SEQ_CST); }

static uint32_t release(Object *o) {
    uint32_t refs = __atomic_sub_fetch(&o->refs, 1, __ATOMIC_SEQ_CST);
    if (refs) return refs;
    while (o->sinks) {
        Sink *sink = o->sinks;
        o->sinks = sink->next;
        call_release(sink->unknown);
        free(sink);
    }
    for (Object *camera = o->cameras, *next; camera; camera = next) {
        next = camera->next;
        camera->app = NULL;
        release(camera);
    }
    for (Object *job = o->jobs, *next; job; job = next) {
        next = job->next;
        release(job);
    }
    if (o->camera) release(o->camera);
    free(o->name);
    free(o->location);
    free(o);
    return 0;
}

static HRESULT query(Object *o, const GUID *iid, Unknown *out) {
    if (same(iid, &IID_IUnknown) || same(iid, o->iid)) *out = &o->vtbl;
    else if (same(iid, &IID_IConnectionPointContainer)) *out = &o->container;
    else { *out = NULL; return E_NOINTERFACE; }
    add_ref(o);
    return S_OK;
}

static HRESULT object_query(Vtbl *self, const GUID *iid, Unknown *out) { return query(OBJECT(self, vtbl), iid, out); }
static uint32_t object_add_ref(Vtbl *self) { return add_ref(OBJECT(self, vtbl)); }
static uint32_t object_release(Vtbl *self) { return release(OBJECT(self, vtbl)); }

static HRESULT container_query(Vtbl *self, const GUID *iid, Unknown *out) { return query(OBJECT(self, container), iid, out); }
static uint32_t container_add_ref(Vtbl *self) { return add_ref(OBJECT(self, container)); }
static uint32_t container_release(Vtbl *self) { return release(OBJECT(self, container)); }
static HRESULT not_implemented(Vtbl *self, void *out) { (void)self; (void)out; return E_NOTIMPL; }

static HRESULT container_find(Vtbl *self, const GUID *iid, Unknown *out) {
    Object *o = OBJECT(self, container);
    *out = NULL;
    if (!o->source || !same(iid, o->source)) return CONNECT_E_NOCONNECTION;
    *out = &o->point;
    add_ref(o);
    return S_OK;
}

static HRESULT point_query(Vtbl *self, const GUID *iid, Unknown *out) {
    *out = NULL;
    if (!same(iid, &IID_IUnknown) && !same(iid, &IID_IConnectionPoint)) return E_NOINTERFACE;
    *out = self;
    add_ref(OBJECT(self, point));
    return S_OK;
}
static uint32_t point_add_ref(Vtbl *self) { return add_ref(OBJECT(self, point)); }
static uint32_t point_release(Vtbl *self) { return release(OBJECT(self, point)); }

static HRESULT point_interface(Vtbl *self, GUID *out) {
    *out = *OBJECT(self, point)->source;
    return S_OK;
}

static HRESULT point_container(Vtbl *self, Unknown *out) {
    Object *o = OBJECT(self, point);
    *out = &o->container;
    add_ref(o);
    return S_OK;
}

static HRESULT point_advise(Vtbl *self, Unknown sink, uint32_t *cookie) {
    Object *o = OBJECT(self, point);
    Unknown events;
    *cookie = 0;
    if (!sink || call_query(sink, o->source, &events) != S_OK) return CONNECT_E_CANNOTCONNECT;
    Sink *entry = malloc(sizeof(Sink));
    entry->unknown = events;
    entry->cookie = *cookie = ++o->cookies;
    entry->next = o->sinks;
    o->sinks = entry;
    return S_OK;
}

static HRESULT point_unadvise(Vtbl *self, uint32_t cookie) {
    for (Sink **link = &OBJECT(self, point)->sinks; *link; link = &(*link)->next) {
        Sink *sink = *link;
        if (sink->cookie != cookie) continue;
        *link = sink->next;
        call_release(sink->unknown);
        free(sink);
        return S_OK;
    }
    return CONNECT_E_NOCONNECTION;
}

static void *const container_vtbl[] = {container_query, container_add_ref, container_release, not_implemented, container_find};
static void *const point_vtbl[] = {point_query, point_add_ref, point_release, point_interface, point_container,
                                   point_advise, point_unadvise, not_implemented};

static Object *create(void *const *vtbl, const GUID *iid, const GUID *source) {
    Object *o = calloc(1, sizeof(Object));
    o->vtbl = vtbl;
    o->container = container_vtbl;
    o->point = point_vtbl;
    o->refs = 1;
    o->iid = iid;
    o->source = source;
    o->state = -1;
    return o;
}

/* Calls each sink at the first slot after IDispatch's, as Mono lays out a dispinterface sink. */
static void raise_event(Object *o, int state) {
    o->state = state;
    for (Sink *sink = o->sinks, *next; sink; sink = next) {
        next = sink->next;
        ((HRESULT (*)(Unknown, int))(*sink->unknown)[7])(sink->unknown, state);
    }
}

static char *utf8(const uint16_t *text) {
    size_t length = 0;
    while (text && text[length]) length++;
    char *result = calloc(length * 3 + 1, 1), *out = result, *in = (char *)text;
    size_t in_left = length * 2, out_left = length * 3;
    iconv_t converter = iconv_open("UTF-8", "UTF-16LE");
    iconv(converter, &in, &in_left, &out, &out_left);
    iconv_close(converter);
    return result;
}

/* The path of name inside folder, or NULL where folder is NULL; the caller frees it. */
static char *path(const char *folder, const char *name) {
    char *result = NULL;
    if (folder && asprintf(&result, "%s/%s", folder, name) < 0) result = NULL;
    return result;
}

static int is(const char *file, mode_t type) {
    struct stat status;
    return file && stat(file, &status) == 0 && (status.st_mode & S_IFMT) == type;
}

static const char *storage(void) { return getenv("OFFLOAD_CAMERAS"); }

/* The file of a camera's acquisition in the storage, or NULL where there is no storage. */
static char *acquisition_file(const char *camera, const char *id) {
    char *folder = path(storage(), camera), *file = path(folder, id);
    free(folder);
    return file;
}

/* Counts the acquisition files in all camera folders and adds up their sizes. */
static void left_to_offload(uint32_t *count, uint64_t *bytes) {
    DIR *cameras = storage() ? opendir(storage()) : NULL;
    *count = 0;
    *bytes = 0;
    for (struct dirent *camera; cameras && (camera = readdir(cameras));) {
        if (camera->d_name[0] == '.' && (!camera->d_name[1] || !strcmp(camera->d_name, ".."))) continue;
        char *folder = path(storage(), camera->d_name);
        DIR *files = opendir(folder);
        for (struct dirent *entry; files && (entry = readdir(files));) {
            char *file = path(folder, entry->d_name);
            struct stat status;
            if (stat(file, &status) == 0 && S_ISREG(status.st_mode)) {
                *count += 1;
                *bytes += status.st_size;
            }
            free(file);
        }
        if (files) closedir(files);
        free(folder);
    }
    if (cameras) closedir(cameras);
}

static HRESULT info_space(Vtbl *self, uint64_t *out) {
    struct statvfs status;
    (void)self;
    *out = storage() && statvfs(storage(), &status) == 0 ? (uint64_t)status.f_bavail * status.f_frsize : 0;
    return S_OK;
}

static HRESULT info_acquisitions(Vtbl *self, uint32_t *out) {
    uint64_t bytes;
    (void)self;
    left_to_offload(out, &bytes);
    return S_OK;
}

static HRESULT info_bytes(Vtbl *self, uint64_t *out) {
    uint32_t count;
    (void)self;
    left_to_offload(&count, out);
    return S_OK;
}

static void *const info_vtbl[] = {object_query, object_add_ref, object_release, info_space, info_acquisitions, info_bytes};
static void *const job_vtbl[] = {object_query, object_add_ref, object_release};

static void make_folders(char *folder) {
    for (char *slash = folder + 1; *slash; slash++) {
        if (*slash != '/') continue;
        *slash = 0;
        mkdir(folder, 0777);
        *slash = '/';
    }
    mkdir(folder, 0777);
}

static HRESULT camera_schedule(Vtbl *self, const uint16_t *acquisition_id, const uint16_t *location, Unknown *out) {
    Object *camera = OBJECT(self, vtbl);
    char *id = utf8(acquisition_id), *file = acquisition_file(camera->name, id);
    int found = is(file, S_IFREG);
    free(file);
    *out = NULL;
    if (!found) {
        free(id);
        return HRESULT_FILE_NOT_FOUND;
    }
    Object *job = create(job_vtbl, &IID_OffloadJob, &IID__IOffloadJobEvents);
    job->state = SCHEDULED;
    job->name = id;
    job->location = utf8(location);
    job->camera = camera;
    add_ref(camera);
    if (camera->app) {
        Object **last = &camera->app->jobs;
        while (*last) last = &(*last)->next;
        *last = job;
        add_ref(job);
    }
    *out = &job->vtbl;
    return S_OK;
}

static void *const camera_vtbl[] = {object_query, object_add_ref, object_release, camera_schedule};

static HRESULT app_get_camera(Vtbl *self, const uint16_t *name, Unknown *out) {
    Object *app = OBJECT(self, vtbl);
    Object *camera = create(camera_vtbl, &IID_IOffloadCamera, &IID__IOffloadCameraEvents);
    camera->name = utf8(name);
    camera->app = app;
    camera->next = app->cameras;
    app->cameras = camera;
    add_ref(camera);
    *out = &camera->vtbl;
    return S_OK;
}

/* The server's pending work: states first, then the jobs whose camera is available. */
static void work(Object *app) {
    int connected = is(storage(), S_IFDIR) ? CONNECTED : DISCONNECTED;
    if (connected != app->state) raise_event(app, connected);
    for (Object *camera = app->cameras; camera; camera = camera->next) {
        char *folder = path(storage(), camera->name);
        int available = is(folder, S_IFDIR) ? AVAILABLE : UNAVAILABLE;
        free(folder);
        if (available != camera->state) raise_event(camera, available);
    }
    for (Object *job = app->jobs; job; job = job->next) {
        if (job->state != SCHEDULED || job->camera->state != AVAILABLE) continue;
        raise_event(job, RUNNING);
        char *from = acquisition_file(job->camera->name, job->name), *to = path(job->location, job->name);
        make_folders(job->location);
        if (rename(from, to) == 0) raise_event(job, FINISHED_OK);
        free(from);
        free(to);
    }
}

static HRESULT app_get_offload_info(Vtbl *self, Unknown *out) {
    work(OBJECT(self, vtbl));
    *out = &create(info_vtbl, &IID_IOffloadInfo, NULL)->vtbl;
    return S_OK;
}

static void *const app_vtbl[] = {object_query, object_add_ref, object_release, app_get_camera, app_get_offload_info};

HRESULT CoCreateInstance(const GUID *clsid, void *outer, uint32_t context, const GUID *iid, Unknown *out) {
    (void)outer;
    (void)context;
    *out = NULL;
    if (!same(clsid, &CLSID_OffloadApplication2Class)) return REGDB_E_CLASSNOTREG;
    Object *app = create(app_vtbl, &IID_IOffloadApplication2, &IID__IOffloadApplicationEvents);
    HRESULT result = query(app, iid, out);
    release(app);
    return result;
}
