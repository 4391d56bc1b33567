/*
 * Saves one screenshot per locale. Each Next call saves the frame for the locale already shown,
 * then dequeues the next locale and queues a locale change on G. The caller therefore needs one
 * more Next after the queue empties before IsDone turns true.
 */
using System;
using System.Collections.Generic;
using System.IO;

public class LocaleScreenshotTask
{
    /// <summary>
    /// The file-time stamp taken at construction names the output folder, so each task writes to
    /// its own directory on the desktop.
    /// </summary>
    public string name = DateTime.Now.ToFileTime().ToString();
    public Queue<string> queue;
    public string current;

    /// <summary>
    /// Needs the queue to be set before the first call. The first call saves nothing because
    /// current is still null.
    /// </summary>
    public void Next(G g)
    {
        if (this.current != null)
        {
            var path = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "cobaltcore_" + this.name, this.current + ".png");
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path));
            g.mg?.TakeScreenshot(path, new Microsoft.Xna.Framework.Rectangle?());
        }
        if (this.queue.Count > 0)
        {
            this.current = this.queue.Dequeue();
            g.queue.Add(new GChangeLocale
            {
                locale = this.current
            });
        }
        else
            this.current = null;
    }

    public bool IsDone() => this.queue.Count == 0 && this.current == null;
}
