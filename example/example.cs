#:project ../src
using Utils;

// Arguments: zip, destination folder, server URL, user, password, folder path.
Console.WriteLine("UnZip: " + ZipManager.UnZip(args[0], args[1]));
Console.WriteLine("CreateFolderOnAEM: " + AemAPI.CreateFolderOnAEM(args[2], args[3], args[4], args[5]));
Console.WriteLine("UploadFileOnAEM: " + AemAPI.UploadFileOnAEM(args[2], args[3], args[4], args[5], args[0]));
