// Stand-in for the members of the TaskScheduler package (Microsoft.Win32.TaskScheduler) that
// ProgramadorSincronizacionService calls. Windows Task Scheduler is driven through COM and cannot
// run here, so the tasks are only kept registered in the running process.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Win32.TaskScheduler
{
    public enum TaskLogonType { InteractiveToken }
    public enum TaskRunLevel { LUA, Highest }
    public enum TaskInstancesPolicy { Parallel, Queue, IgnoreNew, StopExisting }

    public class TaskService : IDisposable
    {
        /// <summary>
        /// One static folder is shared by every TaskService, so tasks registered through one
        /// instance are seen through the next; none of them reaches the Windows scheduler.
        /// </summary>
        private static readonly TaskFolder raiz = new TaskFolder();
        public TaskFolder RootFolder => raiz;
        public TaskDefinition NewTask() => new TaskDefinition();
        /// <summary>
        /// Empty here, whereas the library's Dispose releases its connection to the scheduler.
        /// </summary>
        public void Dispose() { }
    }

    public class TaskFolder
    {
        private readonly Dictionary<string, Task> tareas = new Dictionary<string, Task>();
        public IEnumerable<Task> Tasks => tareas.Values.ToList();
        public IEnumerable<Task> GetTasks() => Tasks;
        public void DeleteTask(string nombre, bool exceptionOnNotExists)
        {
            if (!tareas.Remove(nombre) && exceptionOnNotExists)
                throw new System.IO.FileNotFoundException(nombre);
        }
        public Task RegisterTaskDefinition(string nombre, TaskDefinition definicion)
        {
            return tareas[nombre] = new Task { Name = nombre, Definition = definicion };
        }
    }

    public static class TaskCollectionExtensions
    {
        public static bool Exists(this IEnumerable<Task> tareas, string nombre) => tareas.Any(t => t.Name == nombre);
    }

    public class Task
    {
        public string Name { get; internal set; }
        public TaskDefinition Definition { get; internal set; }

        /// <summary>
        /// StartBoundary of the first trigger, then every Repetition.Interval after it.
        /// </summary>
        public DateTime NextRunTime
        {
            // Computed here from the first trigger alone, ignoring the Enabled flags and any later
            // triggers, while the library asks the scheduler service. For example, a start of
            // 10:00 with a 15-minute interval at 10:20 gives two steps, so 10:30.
            get
            {
                var t = Definition.Triggers.FirstOrDefault();
                var ahora = DateTime.Now;
                if (t == null) return DateTime.MinValue;
                if (t.StartBoundary >= ahora) return t.StartBoundary;
                if (t.Repetition.Interval <= TimeSpan.Zero) return DateTime.MinValue;
                long pasos = (long)Math.Ceiling((ahora - t.StartBoundary).Ticks / (double)t.Repetition.Interval.Ticks);
                return t.StartBoundary + TimeSpan.FromTicks(t.Repetition.Interval.Ticks * pasos);
            }
        }
    }

    public class TaskDefinition
    {
        public RegistrationInfo RegistrationInfo { get; } = new RegistrationInfo();
        public List<Trigger> Triggers { get; } = new List<Trigger>();
        public List<Action> Actions { get; } = new List<Action>();
        public TaskPrincipal Principal { get; } = new TaskPrincipal();
        public TaskSettings Settings { get; } = new TaskSettings();
    }

    public class RegistrationInfo
    {
        public string Description { get; set; }
        public string Author { get; set; }
    }

    public class TaskPrincipal
    {
        public TaskLogonType LogonType { get; set; }
        public TaskRunLevel RunLevel { get; set; }
    }

    public class TaskSettings
    {
        public bool Enabled { get; set; } = true;
        public bool Hidden { get; set; }
        public TaskInstancesPolicy MultipleInstances { get; set; }
        public bool DisallowStartIfOnBatteries { get; set; }
        public bool StopIfGoingOnBatteries { get; set; }
        public TimeSpan ExecutionTimeLimit { get; set; }
    }

    public class RepetitionPattern
    {
        public TimeSpan Interval { get; set; }
    }

    public abstract class Trigger
    {
        public bool Enabled { get; set; } = true;
        public DateTime StartBoundary { get; set; }
        public TimeSpan ExecutionTimeLimit { get; set; }
        public RepetitionPattern Repetition { get; } = new RepetitionPattern();
    }

    public class TimeTrigger : Trigger { }

    public abstract class Action { }

    public class ExecAction : Action
    {
        public ExecAction(string path, string arguments, string workingDirectory)
        {
            Path = path;
            Arguments = arguments;
            WorkingDirectory = workingDirectory;
        }
        public string Path { get; }
        public string Arguments { get; }
        public string WorkingDirectory { get; }
    }
}
