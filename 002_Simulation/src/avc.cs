internal interface avc
{
	void rru();

	void rrv();

	void rro();

	void rsb(int lobbyGroupId);

	void rrp();
}
