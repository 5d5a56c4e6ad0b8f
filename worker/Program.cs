using Hangfire;
using Hangfire.Storage;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Payments.Asaas.Worker;

// Runs the Hangfire server with the recurring sync jobs; each job id named on the command line is
// triggered at once. Runs until stopped.
var host = AsaasWorker.Build();
await host.StartAsync();
foreach (var job in host.Services.GetRequiredService<JobStorage>().GetConnection().GetRecurringJobs())
{
    Console.WriteLine($"recurring job: {job.Id} ({job.Cron})");
}
var jobs = host.Services.GetRequiredService<IRecurringJobManager>();
foreach (var id in args)
{
    jobs.Trigger(id);
    Console.WriteLine($"triggered: {id}");
}
await host.WaitForShutdownAsync();
