/*
 * The callback type ServerJob.Complete invokes once, passing the finished request, its job id and
 * response time.
 */
namespace EldaDor
{
	public delegate void ServerResponseCallback(sServerResponse response);
}
