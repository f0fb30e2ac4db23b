/*
 * Stands in for Windows' mapi32.dll (Simple MAPI), which src/MAPI.cs calls through
 * DllImport("mapi32.dll"); Mono loads this library as libmapi32.so.
 * There is no mail client here: MAPISendMail records each message it is given (subject, each
 * attachment's path, body) as a file in the outbox folder named by the MAPI_OUTBOX environment
 * setting, default $HOME/mapi-outbox, and answers success.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include <unistd.h>
#include <sys/stat.h>

#define SUCCESS_SUCCESS 0
#define MAPI_E_FAILURE 2

/* The layouts src/MAPI.cs marshals. */
typedef struct {
	uint32_t ulReserved;
	uint32_t flFlags;
	uint32_t nPosition;
	char *lpszPathName;
	char *lpszFileName;
	void *lpFileType;
} MapiFileDesc;

typedef struct {
	uint32_t ulReserved;
	char *lpszSubject;
	char *lpszNoteText;
	char *lpszMessageType;
	char *lpszDateReceived;
	char *lpszConversationID;
	uint32_t flFlags;
	void *lpOriginator;
	uint32_t nRecipCount;
	void *lpRecips;
	uint32_t nFileCount;
	MapiFileDesc *lpFiles;
} MapiMessage;

uint32_t MAPISendMail(uintptr_t lhSession, uintptr_t ulUIParam, MapiMessage *lpMessage,
	uint32_t flFlags, uint32_t ulReserved)
{
	static unsigned counter = 0;
	char dir[4096], path[4200];
	const char *outbox = getenv("MAPI_OUTBOX");
	FILE *f;
	uint32_t i;

	if (outbox == NULL || *outbox == '\0') {
		const char *home = getenv("HOME");
		snprintf(dir, sizeof dir, "%s/mapi-outbox", home ? home : ".");
	} else {
		snprintf(dir, sizeof dir, "%s", outbox);
	}
	mkdir(dir, 0755);
	snprintf(path, sizeof path, "%s/message-%ld-%d-%u.txt", dir, (long)time(NULL), (int)getpid(), counter++);

	f = fopen(path, "w");
	if (f == NULL)
		return MAPI_E_FAILURE;
	fprintf(f, "Subject: %s\n", lpMessage->lpszSubject ? lpMessage->lpszSubject : "");
	for (i = 0; i < lpMessage->nFileCount; i++)
		fprintf(f, "Attachment: %s\n", lpMessage->lpFiles[i].lpszPathName ? lpMessage->lpFiles[i].lpszPathName : "");
	fprintf(f, "\n%s\n", lpMessage->lpszNoteText ? lpMessage->lpszNoteText : "");
	fclose(f);
	return SUCCESS_SUCCESS;
}
