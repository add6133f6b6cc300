// Stand-in for the Firebase Realtime Database: a working in-memory database for the process. Values
// are stored at paths; a node with children reads back as Dictionary<string, object>; a missing node
// does not exist.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Firebase.Database
{
    public class FirebaseDatabase
    {
        public static FirebaseDatabase DefaultInstance { get; } = new FirebaseDatabase();

        internal readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public DatabaseReference RootReference { get { return new DatabaseReference(this, ""); } }
    }

    public class DatabaseReference
    {
        readonly FirebaseDatabase db;
        readonly string path;

        internal DatabaseReference(FirebaseDatabase db, string path)
        {
            this.db = db;
            this.path = path;
        }

        public DatabaseReference Child(string pathString)
        {
            return new DatabaseReference(db, path + "/" + pathString);
        }

        /// <summary>
        /// Both this task and the one from GetValueAsync are already complete when the call
        /// returns, since no server is involved; Firebase completes them only when the database has
        /// replied.
        /// </summary>
        public Task SetValueAsync(object value)
        {
            lock (db.values)
            {
                foreach (string key in db.values.Keys.Where(k => k.StartsWith(path + "/")).ToList()) db.values.Remove(key);
                db.values[path] = value;
            }
            return Task.CompletedTask;
        }

        public Task<DataSnapshot> GetValueAsync()
        {
            lock (db.values) return Task.FromResult(new DataSnapshot(Read(path)));
        }

        object Read(string at)
        {
            object v;
            if (db.values.TryGetValue(at, out v)) return v;
            var children = db.values.Keys.Where(k => k.StartsWith(at + "/"))
                .Select(k => k.Substring(at.Length + 1).Split('/')[0]).Distinct().ToList();
            return children.Count == 0 ? null : children.ToDictionary(c => c, c => Read(at + "/" + c));
        }
    }

    public class DataSnapshot
    {
        readonly object value;

        internal DataSnapshot(object value)
        {
            this.value = value;
        }

        public bool Exists { get { return value != null; } }

        public object GetValue(bool useExportFormat)
        {
            return value;
        }
    }
}
