/*
 * Stand-in for an AEM author server, not the real one: on the URL it is given it checks basic
 * credentials and, for a POST to a folder path, creates that folder under its root folder
 * (jcr:primaryType=sling:Folder; 201, or 200 when it was there) or stores the posted files in it.
 */
using System.Text;

public static class Aem
{
    public static void Main(string[] args)
    {
        string Arg(int i, string fallback) => args.Length > i ? args[i] : fallback;
        Start(Arg(0, "http://127.0.0.1:4502"), Arg(1, "aem"), Arg(2, "admin"), Arg(3, "admin")).WaitForShutdown();
    }

    public static WebApplication Start(string url, string root, string user, string password)
    {
        var app = WebApplication.Create();
        app.Urls.Add(url);
        string auth = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(user + ":" + password));
        app.MapPost("/{**path}", async (HttpContext context, string path) =>
        {
            if (context.Request.Headers.Authorization != auth)
            {
                return Results.StatusCode(401);
            }
            var form = context.Request.HasFormContentType ? await context.Request.ReadFormAsync() : null;
            string folder = Path.Combine(root, path);
            if (form?["jcr:primaryType"].ToString() == "sling:Folder")
            {
                bool there = Directory.Exists(folder);
                Directory.CreateDirectory(folder);
                return Results.StatusCode(there ? 200 : 201);
            }
            if (form == null || form.Files.Count == 0)
            {
                return Results.StatusCode(400);
            }
            Directory.CreateDirectory(folder);
            foreach (var file in form.Files)
            {
                using var stream = File.Create(Path.Combine(folder, file.FileName));
                await file.CopyToAsync(stream);
            }
            return Results.Ok();
        });
        app.Start();
        return app;
    }
}
