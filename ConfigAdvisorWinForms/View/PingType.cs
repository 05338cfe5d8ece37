/*
 * Three ping kinds: remote, or local with or without a route.
 */
namespace ConfigAdvisorWinForms.View
{
	public enum PingType { REMOTE, LOCAL_NO_ROUTE, LOCAL_ROUTE };

}
