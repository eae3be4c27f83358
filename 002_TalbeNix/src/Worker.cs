// Placeholder so TalbeNix compiles until issue 4 replaces this file with the real Worker.
namespace TalbeNix { public class Worker { public void startWorker() {} public void starterThread() {} } }
