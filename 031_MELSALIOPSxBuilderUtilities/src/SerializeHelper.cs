using System;
using System.CodeDom;
using System.Diagnostics;
using System.IO;
using System.Xml;
using System.Xml.Serialization;



namespace MELSALIO.PSxBuilder.Utilities
{/// <summary>
 /// <para>Service de sérialisation des objets.</para>
 /// </summary>
    /// <typeparam name="T"></typeparam>
    public static class SerializeHelper<T> where T : class, new ()
    {   public const string ZIP = "7za.exe"; 

        /// <summary>
        /// Lit un fichier XML pour le charger dans l'application. Retourne l'objet instancié.
        /// </summary>
        /// <param name="path">Fichier à charger</param>
        /// <returns>L'objet charger</returns>
        public static T Load(string path)
        {
            // si le fichier n'existe pas
            if (!File.Exists(path)) return null;

            // This default instance is replaced by the deserialized one on success; on failure
            // null is returned instead, never this instance.
            var obj = new T();

            try
            {
                var serializer = new XmlSerializer(typeof(T));

                // on récupère le fichier dans un lecteur
                using (var reader = XmlReader.Create(path))
                {
                    // on désérialise le fichier
                    obj = (T)serializer.Deserialize(reader);

                }
            }
            catch (Exception)
            {
                // Any failure, including malformed XML or a type mismatch, yields null, the same
                // result as a missing file, so callers cannot tell the two apart.
                return null;
            }

            return obj;

        }


        /// <summary>
        /// Ecrit un objet dans un fichier XML à l'endroit donner en parametre.
        /// </summary>
        /// <param name="obj">L'objet à sérialiser</param>
        /// <param name="path">Le fichier de sortie</param>
        /// <returns>Vrai si le fichier a bien été sauvegarder sur le disque.</returns>
        public static bool Save(T obj, string path)
        {
            if (obj == null) return false;
            try
            {
                FileInfo f = new FileInfo(path);

                // DirectoryName is null for a root path; the resulting exception is swallowed and
                // reported as false.
                if (!Directory.Exists(f.DirectoryName))
                    Directory.CreateDirectory(f.DirectoryName);

                // on prépare la sérialisation
                var serializer = new XmlSerializer(typeof(T));

                // on ecrit le fichier en xml
                using (var writer = XmlWriter.Create(path, new XmlWriterSettings() { Indent = true }))
                {
                    // on sérialise le fichier
                    serializer.Serialize(writer, obj);

                }
            }
            catch
            {
                // Any exception reports false, but a file partly written before the error may be
                // left on disk.
                return false;
            }

            return true;

        }






        /// <summary>
        /// Unzip the file (sourceFileFullpath) to the directory(destinationPath)
        /// </summary>
        /// <param name="sourceFileFullPath"></param>
        /// <param name="destinationPath"></param>
        /// <returns></returns>
        public static bool Unzip(string sourceFileFullPath, string destinationPath, bool wait)
        {
            if (File.Exists(sourceFileFullPath)) // l'archive existe
            {
                // A missing destination is created; an empty destination falls back to the
                // current working directory.
                if (!string.IsNullOrEmpty(destinationPath) && !Directory.Exists(destinationPath))
                    Directory.CreateDirectory(destinationPath);
                if (string.IsNullOrEmpty(destinationPath) || !Directory.Exists(destinationPath)) // destinationFolder doesn't exist
                    destinationPath = Directory.GetCurrentDirectory(); // The starting directory


                Process zip = Process.Start(new ProcessStartInfo
                {
                    WindowStyle = ProcessWindowStyle.Hidden, // poperty maniant la visibilité
                    CreateNoWindow = true, // on n'affiche rien, plus propre
                    UseShellExecute = false,

                    FileName = Path.Combine(Directory.GetCurrentDirectory(),  ZIP),

                    Arguments = string.Format("x {0} -o{1} -aoa", QuoteFileName(sourceFileFullPath), QuoteFileName(destinationPath))
                });

                // Without wait, true only means the process was started; extraction may still be
                // running or may later fail, and the exit code is never checked.
                if (wait)
                zip.WaitForExit();
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Compress the content of a folder to a destination zip file.
        /// </summary>
        /// <param name="sourceDir">the path of the folder</param>
        /// <param name="FileDest">the zip file path (archive not necessarly created)</param>
        /// <returns></returns>
        public static bool Zip(string sourceDir, string FileDest, bool wait)
        {
            if (Directory.Exists(sourceDir))
            {
                // rename archive
                if (File.Exists(FileDest))
                {
                    // Only one backup is kept: an older .bak is deleted before the current archive
                    // is moved to it.
                    var backupFile = FileDest + ".bak";
                    if (File.Exists(backupFile))
                        File.Delete(backupFile);
                    // Moving the existing archive away makes "a" create a fresh archive instead of
                    // appending to the old one.
                    File.Move(FileDest, backupFile);
                }

                Process zip = Process.Start(new ProcessStartInfo
                {
                    WindowStyle = ProcessWindowStyle.Hidden, // poperty maniant la visibilité
                    CreateNoWindow = true, // on n'affiche rien, plus propre
                    UseShellExecute = false,

                    FileName = Path.Combine(Directory.GetCurrentDirectory(),  ZIP),

                    Arguments = string.Format("a -tzip {0} {1} ",  QuoteFileName(FileDest), QuoteFileName(sourceDir) )
                    /*  
                        a : ajoute le fichier à la fin de l'archive (ou le crée)
                        x : décompresse le fichier
                        -oDestination : la destination de l'archive
                        -tzip -> zip
                    */
                });
 
                // As with Unzip, true means the archiver was launched, not that the archive was
                // written.
                if (wait)
                zip.WaitForExit(); // la convertion est finit ou le programme a été arrêté
                return true;
            }
            else
            {
                return false;
            }
        }

        static private object QuoteFileName(string file)
        {
            // Wraps paths in quotes so spaces survive argument parsing; e.g. C:\My Data becomes
            // "C:\My Data".
            return string.Format("\"{0}\"", file);
        }
    }
}
