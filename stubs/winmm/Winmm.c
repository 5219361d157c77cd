/*
 * Stand-in for PlaySound of Windows' Winmm.dll, which Mono doesn't have, built as libWinmm.so so
 * that Mono finds it for DllImport("Winmm.dll"). It plays nothing: it opens the file it is given,
 * prints one line to standard error naming the file it plays or could not open, and returns
 * TRUE or FALSE accordingly.
 */
#include <stdio.h>

int PlaySound(const char *pszSound, void *hmod, int fdwSound)
{
	FILE *file = fopen(pszSound, "rb");

	if (file == NULL)
	{
		fprintf(stderr, "PlaySound: could not open %s\n", pszSound);
		return 0;
	}
	fclose(file);
	fprintf(stderr, "PlaySound: playing %s\n", pszSound);
	return 1;
}
