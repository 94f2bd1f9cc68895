// Stand-in for the NativeShare plugin: nothing is shared; Share only records what would have been sent,
// so a test can read it.
public class NativeShare
{
    public static string LastSharedFile;
    public static string LastSharedSubject;
    public static string LastSharedText;

    string _file, _subject, _text;

    public NativeShare AddFile(string filePath) { _file = filePath; return this; }

    public NativeShare SetSubject(string subject) { _subject = subject; return this; }

    public NativeShare SetText(string text) { _text = text; return this; }

    public void Share()
    {
        LastSharedFile = _file;
        LastSharedSubject = _subject;
        LastSharedText = _text;
    }
}
