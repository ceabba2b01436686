global using bvy = SocialPlayerBanStatusResult;
